using UnityEngine;
using System;
using System.Collections;
using UnityEngine.EventSystems;

/// <summary>
/// A detergent bottle: while active it can be picked up and dropped on the washer's container,
/// where it pours.
/// </summary>
public class Bottle : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
	public Enums.WearTypes Type;
	public Collider2D Container;
	public float PourTime = 1;

	public Action<Bottle> OnPickup;
	public Action<Bottle> OnReady;
	public Action<Bottle> OnDone;

	Vector3 _Origin;
	bool _Active;

	void Start()
	{
		// Only the origin is taken here: the washer decides when the bottle is active.
		_Origin = transform.position;
	}

	public void Activate()
	{
		_Active = true;
	}

	public void Deactivate()
	{
		_Active = false;
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		if (!_Active) return;
		if (OnPickup != null) OnPickup (this);
	}

	public void OnDrag (PointerEventData eventData)
	{
		if (!_Active) return;
		Vector3 Pos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
		transform.position = new Vector3(Pos.x, Pos.y, transform.position.z);
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		if (!_Active) return;
		if (Container.OverlapPoint (transform.position))
		{
			if (OnReady != null) OnReady (this);
		}
		else
			Return ();
	}

	public void Return()
	{
		transform.position = _Origin;
	}

	public void Pour()
	{
		StartCoroutine (Pouring ());
	}

	IEnumerator Pouring()
	{
		animation.Play ();
		yield return new WaitForSeconds (PourTime);
		animation.Stop ();
		if (OnDone != null) OnDone (this);
	}
}
