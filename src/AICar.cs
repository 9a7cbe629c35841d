/*
 * Drives the object along a chain of RoadPoint waypoints. Each frame it turns only around the
 * vertical axis toward the current point, and it moves on to point.next once within 3 units.
 * FixedUpdate keeps pushing it forward even after point becomes null.
 */
using UnityEngine;

public class AICar : MonoBehaviour {

    public RoadPoint point;
	// Use this for initialization
	void Start () {
        
	}

    Vector3 oldRotation;
    Vector3 saveangle;
	// Update is called once per frame
	void Update ()
    {
        if (point == null)
            return;
        // LookAt only reads the target heading. The old rotation is restored before the gradual
        // turn, which is capped at 100 degrees per second.
        oldRotation = transform.eulerAngles;
        transform.LookAt(point.transform);
        saveangle = transform.eulerAngles;
        transform.eulerAngles = oldRotation;
        saveangle.x = 0;
        saveangle.z = 0;
        transform.rotation =Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(saveangle),100*Time.deltaTime);
        if (Vector3.Distance(transform.position, point.transform.position) < 3)
        {
            point = point.next;
        }
	}


    void FixedUpdate()
    {
        GetComponent<Rigidbody>().velocity = transform.forward * 10;
        GetComponent<Rigidbody>().AddForce(-transform.up * 10000);
    }
}
