/// <summary>
/// The ingredient kinds; each value also sets the ingredient's row in the panel.
/// </summary>
public enum KitchenIngredientType
{
	Flour,
	Eggs,
	Sugar,
	Butter,
	Apple,
	Cheese,
	Chocolate
}
