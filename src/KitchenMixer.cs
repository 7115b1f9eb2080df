using UnityEngine;

public class KitchenMixer : KitchenDragDropControl
{
	/// <summary>
	/// Mixes the bowl it is dropped on, then goes back to its place either way.
	/// </summary>
	protected override bool PerformDrop (KitchenDragDropControl whereToDrop)
	{
		KitchenBowl bowl = whereToDrop as KitchenBowl;
		if (bowl != null) {
			bowl.Mix ();
		}
		return false;
	}
}
