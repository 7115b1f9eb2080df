/*
 * Bakes a mixed bowl dropped on it: the bowl is hidden at once, and after BakeTime seconds the
 * manager's cooked popup appears. The oven cannot be dragged.
 */
using UnityEngine;
using System.Collections;

public class KitchenOven : KitchenDragDropControl
{
	public float BakeTime = 2;

	void Start ()
	{
		CanBeDragged = false;
	}

	public void Bake (KitchenBowl bowl)
	{
		StartCoroutine (BakeCoroutine (bowl));
	}

	IEnumerator BakeCoroutine (KitchenBowl bowl)
	{
		bowl.gameObject.SetActive (false);
		yield return new WaitForSeconds (BakeTime);
		KitchenManager.Instance.CookedPopup.Appear ();
	}
}
