/*
 * Adds an inspector button that forwards to SavePosition on the Task_MoveObjs component of the
 * same object.
 */
using UnityEngine;
using EasyEditor;

public class MoveThingsHelp : MonoBehaviour {

	[Inspector] public  void  SavePosition(){
		this.GetComponent<Task_MoveObjs> ().SavePosition ();

	}

}
