/*
 * A draggable ingredient whose drop succeeds only when a bowl accepts it. Animate and
 * StopAnimation drive its Animation component.
 */
using UnityEngine;

public class KitchenPieIngredient : KitchenDragDropControl
{
	public KitchenIngredientType IngredientType;

	public bool IsUsed { get; set; }

	public void Animate ()
	{
		animation.Play ();
	}

	public void StopAnimation ()
	{
		animation.Stop ();
	}

	protected override bool PerformDrop (KitchenDragDropControl whereToDrop)
	{
		KitchenBowl bowl = whereToDrop as KitchenBowl;
		return bowl != null && bowl.AddIngredient (this);
	}
}
