/*
 * An example enemy component whose fields and one method carry EasyEditor attributes naming
 * inspector groups, a group description, a comment, a tooltip and an image path. Its only
 * behaviour is GetIntoFuryState, which logs a line and plays this object's Animation.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyEditor;

namespace EasyEditor
{
	public class EasyEditorEnemy : MonoBehaviour
	{
		#region basic
		[Inspector(group = "Basic Settings")]
		[Comment("this option is not optimized for mobiles.")]
		public bool usePhysic = true;
		[Image]
		public string easyEditorImage = "Assets/EasyEditor/Examples/icon.png";
		#endregion

		#region Advanced

		[Inspector(group = "Advanced Settings", groupDescription = "These settings can only be tuned by a programmer. Do not change any of these settings.")]
		[Comment("Target cannot exceed a number of 10.")]
		public List<Bounds> listOfTarget;
		public List<Collider> BodyColliders;


		#endregion

		// Game designer settings
		//=======================

		#region GD

		[Inspector(group = "Game Designer Settings")]
		public Color skinColor;

		public float maxSpeed;
		public AnimationCurve attackAnimCurve;

		[Inspector(group = "Game Designer Settings", order = 1)]
		[EETooltip("Trigger the fury state")]
		public void GetIntoFuryState()
		{
			Debug.Log("Here starts the fury state !!!");
			// Fails unless this GameObject has an Animation component, because GetComponent finds
			// nothing otherwise.
			GetComponent<Animation>().Play();
		}

		public float height = 3;
		public Vector3 initialPosition;

		#endregion
	}
}
