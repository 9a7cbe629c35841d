/*
 * Keeps the camera distance units from target, always looking at it. Its direction eases toward
 * dir, taken in the target's local space, at changeSpeed per second.
 */
using UnityEngine;

public class CarCameraCtrl : MonoBehaviour {
    public Transform target;
    public float distance;
    public Vector3 dir;
    Vector3 nownormalized;

    public float changeSpeed = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        nownormalized = (transform.position - target.position).normalized;
        nownormalized = Vector3.Lerp(nownormalized,target.TransformDirection(dir), changeSpeed * Time.deltaTime);
        transform.position = target.position + nownormalized * distance;
        transform.LookAt(target);
	}
}
