/*
 * Defines two pairs of armor components, each an abstract base with a subclass that overrides
 * HighlightArmor, and the two pairs have identical members. Inspector attributes tag members with
 * the Attributes or Methods group names. The methods only write a log line.
 */
using UnityEngine;
using EasyEditor;

namespace EasyEditor
{
	public abstract class ArmorBaseClass1 : MonoBehaviour
	{
		[Inspector(group = "Attributes")]
		public GameObject armor;
		public float protection;

		[Inspector(group = "Methods")]
		public virtual void HighlightArmor()
		{
			Debug.Log("BaseClass Highlight Armor");
		}

		[Inspector(group = "Methods")]
		public void DisplayBaseClassName()
		{
			Debug.Log("ArmorBaseClass");
		}
	}
	public class SublimeArmor1 : ArmorBaseClass1
	{
		[Inspector(group = "Attributes")]
		public Color sublimeColor;

		[Inspector(group = "Methods")]
		public override void HighlightArmor()
		{
			Debug.Log("SublimeArmor Highlight Armor");
		}
	}

	public abstract class ArmorBaseClass2 : MonoBehaviour
	{
		[Inspector(group = "Attributes")]
		public GameObject armor;
		public float protection;

		[Inspector(group = "Methods")]
		public virtual void HighlightArmor()
		{
			Debug.Log("BaseClass Highlight Armor");
		}

		[Inspector(group = "Methods")]
		public void DisplayBaseClassName()
		{
			Debug.Log("ArmorBaseClass");
		}
	}
	public class SublimeArmor2 : ArmorBaseClass2
	{
		[Inspector(group = "Attributes")]
		public Color sublimeColor;

		[Inspector(group = "Methods")]
		public override void HighlightArmor()
		{
			Debug.Log("SublimeArmor Highlight Armor");
		}
	}
}
