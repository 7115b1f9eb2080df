/*
 * Moves a kitchen object with the pointer while it is dragged, and on release looks for a target
 * control to hand it to. Start records the object's position and parent. OnEndDrag finds a target
 * in one of two ways: a UI raycast for Decoration and Ingredient types, or bounds overlap for the
 * others. It passes the target to PerformDrop and calls Return if the drop is refused. Subclasses
 * accept drops by overriding PerformDrop and turn dragging off through CanBeDragged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class KitchenDragDropControl : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
	public KitchenDragDropType DragDropType;

	public bool CanBeDragged { get; protected set; }

	public Transform InitialParent { get; private set; }

	public Vector3 StartPos { get; private set; }

	private Vector3 point;

	public virtual void OnBeginDrag (PointerEventData dragData)
	{
		if (!CanBeDragged) {
			return;
		}
	}

	public virtual void OnDrag (PointerEventData dragData)
	{
		if (!CanBeDragged) {
			return;
		}
        
		// The pointer is converted to world space, but the object's own z is kept, so it moves
		// only within its depth plane.
		point = Camera.main.ScreenToWorldPoint (dragData.position);
		point.z = gameObject.transform.position.z;
		gameObject.transform.position = point;
	}

	public virtual void OnEndDrag (PointerEventData dropData)
	{
		if (!CanBeDragged) {
			return;
		}

		if (dropData.pointerDrag == null) {
			Return ();
		}

		if (DragDropType == KitchenDragDropType.Decoration || DragDropType == KitchenDragDropType.Ingredient) {
			if (!PerformDrop (GetPointGraphicsDropObject ())) {
				Return ();	
			}
		}

		if (DragDropType != KitchenDragDropType.Decoration && DragDropType != KitchenDragDropType.Ingredient && !PerformDrop (GetIntersectDropObject ())) {
			Return ();
		}
	}

	// Use this for initialization
	void Start ()
	{
		// StartPos and InitialParent are captured once here, and Return restores them.
		CanBeDragged = true;
		StartPos = gameObject.transform.position;
		InitialParent = gameObject.transform.parent;
	}

	protected virtual bool PerformDrop (KitchenDragDropControl whereToDrop)
	{
		// The base version accepts nothing, so a control that does not override it is sent back
		// after every drop.
		return false;
	}

	private KitchenDragDropControl GetPointGraphicsDropObject ()
	{
		PointerEventData eventData = new PointerEventData (EventSystem.current) { position = Input.mousePosition };
		List<RaycastResult> results = new List<RaycastResult> ();
		EventSystem.current.RaycastAll (eventData, results);
		// Hits are checked in the order RaycastAll returns them. The first control that is not
		// Decoration, not Ingredient and not this control's own type wins, and an empty hit list
		// yields null.
		foreach (RaycastResult result in results) {
			if (result.gameObject == gameObject) {
				continue;
			}

			KitchenDragDropControl component = result.gameObject.GetComponent<KitchenDragDropControl> ();
			if (component != null && component.DragDropType != KitchenDragDropType.Decoration && component.DragDropType != KitchenDragDropType.Ingredient && component.DragDropType != DragDropType) {
				return component;
			}
		}
		return null;
	}

	private KitchenDragDropControl GetPointPhysicsDropObject ()
	{
		KitchenDragDropControl whereToDrop = null;
		RaycastHit hit;
		if (Physics.Raycast (Input.mousePosition, gameObject.transform.forward, out hit, 100)) {
			if (hit.collider != null) {
				whereToDrop = hit.collider.gameObject.GetComponent<KitchenDragDropControl> ();
			}
		}

		return whereToDrop;
	}

	protected KitchenDragDropControl GetIntersectDropObject ()
	{
		// Only two pairings are checked: the mixer over the bowl returns the bowl, and the bowl
		// over the oven returns the oven.
		if (this == KitchenManager.Instance.Mixer) {
			if (gameObject.collider2D.bounds.Intersects (KitchenManager.Instance.Bowl.collider.bounds)) {
				return KitchenManager.Instance.Bowl;
			}
		}
		if (this == KitchenManager.Instance.Bowl) {
			if (gameObject.collider.bounds.Intersects (KitchenManager.Instance.Oven.collider2D.bounds)) {
				return KitchenManager.Instance.Oven;
			}
		}
		return null;
	}

	protected void Return ()
	{
		gameObject.SetActive (true);
		gameObject.transform.SetParent (InitialParent);
		gameObject.transform.position = StartPos;
	}
}
