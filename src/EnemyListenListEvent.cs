/*
 * A component holding only a list of Bounds annotated with a Comment attribute, with no behaviour
 * of its own.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyEditor;

public class EnemyListenListEvent : MonoBehaviour
{
	#region Basic
	[Comment("Bounds will be assigned a default value when added into the list. A debug message will be displayed when removing the bounds from the list. Check the corresponing editor script for more information")]
	public List<Bounds> listOfTarget;
	#endregion
}
