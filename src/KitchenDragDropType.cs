/// <summary>
/// The role of each kitchen drag-and-drop control, set when it is built.
/// </summary>
public enum KitchenDragDropType
{
	Decoration,
	Ingredient,
	IngredientPanel,
	Bowl,
	Mixer,
	Oven,
	DecorPanel
}
