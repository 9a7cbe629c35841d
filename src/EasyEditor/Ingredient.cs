/*
 * A serializable ingredient record holding a name, a unit and an amount that defaults to 1.
 */
using UnityEngine;
using System;
using EasyEditor;

namespace EasyEditor
{
	[Serializable]
	public class Ingredient
	{
		public string name;
		public IngredientUnit unit;
		public int amount = 1;
	}
}
