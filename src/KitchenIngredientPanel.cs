/*
 * Collects the KitchenPieIngredient children once in Awake. PlayAnimation animates the unused
 * ingredients of the given types and stops all others, and a null list changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

public class KitchenIngredientPanel : KitchenDragDropControl
{
	List<KitchenPieIngredient> Ingredients = new List<KitchenPieIngredient> ();

	// Use this for initialization
	void Awake ()
	{
		Ingredients.AddRange (gameObject.GetComponentsInChildren<KitchenPieIngredient> ());
	}

	void Start ()
	{
		CanBeDragged = false;
	}

	public void PlayAnimation (List<KitchenIngredientType> types)
	{
		if (types == null) {
			return;
		}

		Ingredients.ForEach (i => {
			if (types.Contains (i.IngredientType) && !i.IsUsed) {
				i.Animate ();
			} else {
				i.StopAnimation ();	
			}
		});
	}
}
