using UnityEngine;

public class ChoosePiePopup : KitchenPopup
{
	/// <summary>
	/// A pie button: sets the bowl's pie, hints at its ingredients and closes the popup.
	/// </summary>
	public void ChoosePie (int pie)
	{
		KitchenBowl bowl = KitchenManager.Instance.Bowl;
		KitchenManager.Instance.PlaySound ("Button");
		bowl.PieType = (PieType)pie;
		bowl.IngredientPanel.PlayAnimation (bowl.MissingIngredients ());
		// Run by the manager, since hiding the popup stops its own coroutines.
		KitchenManager.Instance.StartCoroutine (DisappearCoroutine ());
	}
}
