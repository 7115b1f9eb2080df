using UnityEngine;

public class KitchenDecorPanel : KitchenDragDropControl
{
	// Use this for initialization
	void Start ()
	{
		// Panels are drop targets only; the base Start also sets this flag, and this one hides it.
		CanBeDragged = false;
	}
}
