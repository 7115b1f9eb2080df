/*
 * Checks the chosen pie's recipe. Dropped ingredients are recorded only when the pie still needs
 * them, and each change replays the panel's hint for what is left. Mix swaps in the dough sprite
 * once nothing is missing, and only a mixed bowl dropped on the oven starts baking.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

public class KitchenBowl : KitchenDragDropControl
{
	static readonly Dictionary<PieType, KitchenIngredientType[]> Recipes = new Dictionary<PieType, KitchenIngredientType[]> {
		{ PieType.Apple, new [] { KitchenIngredientType.Flour, KitchenIngredientType.Eggs, KitchenIngredientType.Sugar, KitchenIngredientType.Apple } },
		{ PieType.Cheese, new [] { KitchenIngredientType.Flour, KitchenIngredientType.Eggs, KitchenIngredientType.Butter, KitchenIngredientType.Cheese } },
		{ PieType.Choco, new [] { KitchenIngredientType.Flour, KitchenIngredientType.Eggs, KitchenIngredientType.Sugar, KitchenIngredientType.Chocolate } }
	};

	public PieType PieType;

	public KitchenIngredientPanel IngredientPanel;

	public Sprite MixedSprite;

	public bool IsMixed { get; private set; }

	List<KitchenIngredientType> ingredients = new List<KitchenIngredientType> ();

	public List<KitchenIngredientType> MissingIngredients ()
	{
		// Except returns the recipe items not yet added, in recipe order and without duplicates.
		// For a Cheese pie holding Flour and Eggs the result is [Butter, Cheese].
		return Recipes [PieType].Except (ingredients).ToList ();
	}

	/// <summary>
	/// Takes an unused ingredient that the pie still needs, hides it and hints at those left.
	/// </summary>
	public bool AddIngredient (KitchenPieIngredient ingredient)
	{
		// A used ingredient, or one the pie doesn't need or already has, is refused, and the
		// caller's drop fails.
		if (ingredient.IsUsed || !MissingIngredients ().Contains (ingredient.IngredientType)) {
			return false;
		}
		ingredient.IsUsed = true;
		ingredient.gameObject.SetActive (false);
		ingredients.Add (ingredient.IngredientType);
		IngredientPanel.PlayAnimation (MissingIngredients ());
		return true;
	}

	public void Mix ()
	{
		if (MissingIngredients ().Count > 0) {
			return;
		}
		IsMixed = true;
		GetComponent<Image> ().sprite = MixedSprite;
	}

	protected override bool PerformDrop (KitchenDragDropControl whereToDrop)
	{
		KitchenOven oven = whereToDrop as KitchenOven;
		// Any other target, or an unmixed bowl, makes the drop fail.
		if (oven == null || !IsMixed) {
			return false;
		}
		oven.Bake (this);
		return true;
	}
}
