/*
 * Handles only the hanging stage of a clothing item. Start moves the item from its scene parent
 * into the basket at a random spot. Dragging it near that parent snaps it back into place and
 * marks the target complete. A missed drop glides back to the basket spot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ClothImgOLD : MonoBehaviour, IDragHandler, IEndDragHandler
{
    private Vector3 startPos;
    private Vector3 startPosBasket;
    private Vector3 startPosTarget;
    private Transform target;
    private bool complete;

    void Start()
    {
        target = transform.parent;
        startPosTarget = transform.localPosition;
        transform.SetParent(GameClothesline.Instance.basket);
        startPosBasket = new Vector3(Random.Range(-GameClothesline.Instance.rangeX, GameClothesline.Instance.rangeX), Random.Range(0, GameClothesline.Instance.rangeY), 0);
        transform.localPosition = startPosBasket;

        startPos = transform.position;

        complete = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!complete)
        {
            // Runs on every drag event, so any return glide still in progress is cancelled as soon
            // as the item is grabbed.
            StopAllCoroutines();
            Vector3 newpos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            newpos.z = transform.position.z;
            transform.position = newpos;

            // The snap restores the authored local pose, sets TargetCloth.complete on the target's
            // parent and reports to CheckGame.
            if (Vector3.Distance(newpos, target.position) < GameClothesline.Instance.distance)
            {
                transform.SetParent(target);
                transform.localPosition = startPosTarget;
                transform.localRotation = Quaternion.identity;
                complete = true;
                target.parent.GetComponent<TargetCloth>().complete = true;
                GameClothesline.Instance.CheckGame();
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!complete)
        {
            // Only unfinished items glide back, because a hung item is already parented to its
            // target.
            StartCoroutine(MoveTo(startPos));
        }
    }

    /// <summary>
    /// Moves at speedCloth world units per second and snaps once within 0.1 of the goal.
    /// </summary>
    IEnumerator MoveTo(Vector3 pos)
    {
        while (Vector3.Distance(transform.position, pos) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            transform.position = Vector3.MoveTowards(transform.position, pos, GameClothesline.Instance.speedCloth * Time.deltaTime);
        }

        transform.position = pos;
    }
}
