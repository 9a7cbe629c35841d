using UnityEngine;
using System;

namespace EasyEditor
{
	/// <summary>
	/// Shows the field without letting it be edited; carries no data.
	/// </summary>
	[Serializable]
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class ReadOnlyAttribute : Attribute
	{
		public ReadOnlyAttribute()
		{

		}
	}
}
