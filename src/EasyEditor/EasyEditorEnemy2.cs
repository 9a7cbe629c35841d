/*
 * Has the same fields and method as EasyEditorEnemy. Here the Basic, Advanced and Game Designer
 * Inspector attributes also pass foldable = true. Its only behaviour is GetIntoFuryState, which
 * logs a line and plays this object's Animation component.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyEditor;

namespace EasyEditor
{
	public class EasyEditorEnemy2 : MonoBehaviour
	{
		#region basic
		[Inspector(group = "Basic Settings", foldable = true)]
		[Comment("this option is not optimized for mobiles.")]
		public bool usePhysic = true;
		[Image]
		public string easyEditorImage = "Assets/EasyEditor/Examples/icon.png";
		#endregion

		#region Advanced

		[Inspector(group = "Advanced Settings", groupDescription = "These settings can only be tuned by a programmer. Do not change any of these settings.", foldable = true)]
		[Comment("Target cannot exceed a number of 10.")]
		public List<Bounds> listOfTarget;
		public List<Collider> BodyColliders;


		#endregion

		// Game designer settings
		//=======================

		#region GD


		[Inspector(group = "Game Designer Settings", foldable=true)]
		public Color skinColor;

		public float maxSpeed;
		public AnimationCurve attackAnimCurve;

		/// <summary>
		/// Passes order = 1 for this method's Inspector entry, and does not set foldable.
		/// </summary>
		[Inspector(group = "Game Designer Settings", order = 1)]
		[EETooltip("Trigger the fury state")]
		public void GetIntoFuryState()
		{
			Debug.Log("Here starts the fury state !!!");
			GetComponent<Animation>().Play();
		}

		public float height = 3;
		public Vector3 initialPosition;

		#endregion
	}
}
