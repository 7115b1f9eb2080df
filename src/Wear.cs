/*
 * Makes a clothing pile a draggable UI item. Pointer down raises it and reports the pickup, and
 * dragging makes it follow the pointer in world space. Releasing it over TargetPile moves it to
 * TargetObject, shows that object, hides the pile and raises OnDone. Released anywhere else, it
 * raises OnRelease and glides back to the spot Start recorded. Input is ignored while the pile is
 * not interactable or while the washer's buse is set. Each arrival restores the sibling index and
 * raises OnTransfered.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class Wear : MonoBehaviour, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
	/// <summary>
	/// Start records the position and sibling order once; ReturnToOrigin and MovementComplete go
	/// back to them.
	/// </summary>
	Vector2 _InitPos;
	int _InitIndex;
	bool _Interactable;

	public Action OnTransfered;

	public Enums.WearTypes Type;

	//used to set position
	public Collider2D TargetPile;
	public RectTransform TargetObject;

	public Action<Wear> OnPickup;
	public Action<Wear> OnRelease;
	public Action<Wear> OnDone;

	public int Index
	{
		// The sibling index sets draw order among UI siblings; a later sibling draws on top.
		get { return transform.GetSiblingIndex();} 
		set {transform.SetSiblingIndex(value);}
	}

	void Start()
	{
		_InitPos = transform.position;
		_InitIndex = Index;
		_Interactable = true;
		if(TargetObject)
			TargetObject.gameObject.SetActive(false);
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		if (!_Interactable)	
			return;
		if (TargetPile == null)	
			return;

		// The test uses the pile's current position, which is where the last drag left it.
		if (TargetPile.OverlapPoint (transform.position))	// released on target case
		{
			Done ();	// move to target object
		}
		else
		{
			if (OnRelease != null) OnRelease (this);	// released on the wrong place case
			ReturnToOrigin ();
		}
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		if (!_Interactable || GameManager.Instance.mWasher.buse)	return;
		if (animation) animation.Play();
		// Moving to the last sibling draws the picked item above its siblings while it is dragged.
		transform.SetAsLastSibling();
		if (OnPickup != null) OnPickup (this);
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		if (!_Interactable || GameManager.Instance.mWasher.buse)	return;
		// Releasing the pointer restores the original draw order.
		Index = _InitIndex;
		if (OnRelease != null) OnRelease (this);
	}

	public void OnDrag (PointerEventData eventData)
	{
		if (!_Interactable || GameManager.Instance.mWasher.buse)	return;
							 
		// The pointer's screen position is converted through the press camera, and z is kept so
		// the item stays on its own plane.
		Vector3 Pos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
		transform.position = new Vector3(Pos.x, Pos.y, transform.position.z);
	}

	public void ReturnToOrigin()
	{
		MoveTo (_InitPos);
	}

	void TransferToTarget()
	{
		if (TargetObject == null)
		{
			Debug.Log(name + " TargetObject not set");
			return;
		}
		// MovementComplete subscribes for this trip only and unsubscribes itself when called.
		OnTransfered += MovementComplete;
		MoveTo (TargetObject.position);
	}

	void MovementComplete()
	{
		OnTransfered -= MovementComplete;
		TargetObject.gameObject.SetActive(true);
		gameObject.SetActive (false);
		// The position is reset while the pile is hidden, so a later reactivation starts at the
		// origin.
		transform.position = _InitPos;
		if (OnDone != null) OnDone (this);
	}

	public void Done()
	{
		// Clearing _Interactable stops a second transfer from starting.
		if (!_Interactable) return;
		_Interactable = false;
		TransferToTarget ();
	}

	public void MoveTo(Vector3 pos)
	{
		transform.SetAsLastSibling ();
		// Only x and y are targeted; z keeps its current value.
		pos.z = transform.position.z;
		// Stopping coroutines cancels any move in progress, so a new target replaces the old one.
		StopAllCoroutines ();
		StartCoroutine(_MoveTo(pos, GameManager.Instance.WearMovementSpeed));
	}
	
	public void Activate()
	{
		_Interactable = true;
	}

	public void Deactivate()
	{
		_Interactable = false;
	}

	IEnumerator _MoveTo(Vector3 pos, float speed)
	{
		// The loop ends within 0.1 units and then snaps exactly. Each step moves at most speed
		// times deltaTime; for example, speed 10 at 0.02 s covers 0.2 units per frame.
		while (Vector3.Distance(transform.position, pos) > 0.1f)
		{
			yield return new WaitForEndOfFrame();
			transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
		}
		transform.position = pos;
		Index = _InitIndex;
		if (OnTransfered != null)
		{
			OnTransfered();
		}
	}
}
