namespace EasyEditor
{
	/// <summary>
	/// The unit an Ingredient's amount counts in. No code names a unit, so none is listed yet.
	/// </summary>
	public enum IngredientUnit
	{
	}
}
