/*
 * Shows a box as a colored gizmo in the editor, and reports the car dead to the game rule whenever
 * an object named ParkCube enters or leaves its trigger.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour {
    public Color color;
    void OnDrawGizmos()
    {
        Gizmos.color = color;
        Gizmos.DrawCube(transform.position, transform.localScale);
    }

    void OnTriggerExit(Collider other) {
		if (other.gameObject.name == "ParkCube") {
			CarParkGameRule.single.CarDead ();
		}
	}

	void OnTriggerEnter(Collider other){

		if (other.gameObject.name == "ParkCube") {
			CarParkGameRule.single.CarDead ();
		}

	}
}
