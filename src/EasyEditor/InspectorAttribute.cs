using UnityEngine;
using System;

namespace EasyEditor
{
	/// <summary>
	/// Puts a field or method button into a named inspector group; order sorts within the group.
	/// </summary>
	[Serializable]
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Field, AllowMultiple = false)]
	public class InspectorAttribute : Attribute
	{
		public string group = string.Empty;
		public string groupDescription = string.Empty;
		public bool foldable;
		public int order;

		public InspectorAttribute()
		{

		}
	}
}
