/*
 * Drags a vacuum over dirt spots. While dragging, each unfinished VacuumDirt within distance is
 * flagged vac, and every other unfinished spot is unflagged. On release, all flags are cleared and
 * the vacuum glides back to its start. GameClean's RemoveShkaf and ShowShkaf calls bracket each
 * drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class Vacuum : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public Vector3 startPos;
    public float speed;
    public float distance;

    private VacuumDirt[] vacDirt;

    public void OnBeginDrag(PointerEventData eventData)
    {
        StopAllCoroutines();
        GameClean.Instance.RemoveShkaf();
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 newpos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
        newpos.z = transform.position.z;
        transform.position = newpos;

        // Spots already marked complete keep whatever vac value they had.
        for (int i = 0; i < vacDirt.Length; i++)
        {
            if (!vacDirt[i].complete)
            {
                if (Vector3.Distance(newpos, vacDirt[i].transform.position) < distance)
                {
                    vacDirt[i].vac = true;
                }
                else
                {
                    vacDirt[i].vac = false;
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GameClean.Instance.ShowShkaf();
        // Clears vac on every spot, completed ones included.
        for (int i = 0; i < vacDirt.Length; i++)
            vacDirt[i].vac = false;
        StartCoroutine(MoveTo(startPos));
    }

    /// <summary>
    /// Returns to the start after the given delay.
    /// </summary>
    IEnumerator WaitAndReturn(float time)
    {
        yield return new WaitForSeconds(time);
        StartCoroutine(MoveTo(startPos));
    }

    /// <summary>
    /// Works in local space, because startPos is the local position recorded in Start.
    /// </summary>
    IEnumerator MoveTo(Vector3 pos)
    {
        while (Vector3.Distance(transform.localPosition, pos) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, pos, speed * Time.deltaTime);
        }
        transform.localPosition = pos;
    }

    // Use this for initialization
    void Start()
    {
        // Dirt spots are collected once here, so spots created later are not checked.
        vacDirt = FindObjectsOfType<VacuumDirt>();
        startPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
