using UnityEngine;
using System;

namespace EasyEditor
{
	/// <summary>
	/// At most one per method or field; the constructor sets message.
	/// </summary>
	[Serializable]
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Field, AllowMultiple = false)]
	public class MessageAttribute : Attribute
	{
		public string message = string.Empty;

		public MessageAttribute(string message)
		{
			this.message = message;
		}
	}
}
