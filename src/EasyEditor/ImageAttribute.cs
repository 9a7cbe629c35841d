using UnityEngine;
using System;

namespace EasyEditor
{
	/// <summary>
	/// Shows the image at the asset path held by the string field; carries no data.
	/// </summary>
	[Serializable]
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class ImageAttribute : Attribute
	{
		public ImageAttribute()
		{

		}
	}
}
