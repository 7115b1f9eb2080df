using UnityEngine;

public class KitchenDecoration : KitchenDragDropControl
{
	/// <summary>
	/// A decoration stays where it is dropped on the pie's decor panel.
	/// </summary>
	protected override bool PerformDrop (KitchenDragDropControl whereToDrop)
	{
		if (!(whereToDrop is KitchenDecorPanel)) {
			return false;
		}
		transform.SetParent (whereToDrop.transform);
		return true;
	}
}
