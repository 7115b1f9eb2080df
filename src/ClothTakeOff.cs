/*
 * Handles taking a clothing item off the line. Dragging it below the basket's height drops it into
 * the basket and reports CheckTakeOff. Releasing it earlier reparents it to home and glides it
 * back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ClothTakeOff : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public Vector3 startPos;
    public Vector3 startPosBasket;
    public Vector3 startPosTarget;
    public Transform basket;
    public Transform home;
    public bool complete;

    void OnEnable()
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        StopAllCoroutines();
        if (!complete)
        {
            // Reparented to the basket at the start of the drag so that startPosBasket is applied
            // in basket space.
            transform.SetParent(basket);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!complete)
        {
            Vector3 newpos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            newpos.z = transform.position.z;
            transform.position = newpos;

            // The test is only a world-space height check: any point below the basket's pivot
            // counts as a drop.
            if (newpos.y < basket.position.y)
            {
                transform.localPosition = startPosBasket;
                complete = true;
                GameClothesline.Instance.CheckTakeOff();
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!complete)
        {
            // Reparented first, so that the final localPosition and rotation are relative to home.
            transform.SetParent(home);
            StartCoroutine(MoveTo(home));
        }
    }

    IEnumerator MoveTo(Transform pos)
    {
        while (Vector3.Distance(transform.position, pos.position) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            transform.position = Vector3.MoveTowards(transform.position, pos.position, GameClothesline.Instance.speedCloth * Time.deltaTime);
        }
        // Once the glide ends, the item snaps to its authored local pose under home.
        transform.localPosition = startPosTarget;
        transform.localRotation = Quaternion.identity;
    }
}
