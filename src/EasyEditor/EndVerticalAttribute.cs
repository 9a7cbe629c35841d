/*
 * A marker attribute with no data, allowed once per field or method.
 */
using UnityEngine;
using System;

namespace EasyEditor
{
	[Serializable]
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Field, AllowMultiple = false)]
	public class EndVerticalAttribute : Attribute
	{
		public EndVerticalAttribute()
		{

		}
	}
}
