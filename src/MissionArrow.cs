/*
 * Places an arrow at target every late frame and turns it level toward lookTarget. It hides the
 * arrow when it is too near, too far or switched off, and tilts it according to how its heading
 * compares with target's forward.
 */
using UnityEngine;

public class MissionArrow : MonoBehaviour {
	public Transform target;

	public Transform lookTarget;

	public  float  value1=15;

	public float value2 = 20;

	private Vector3 point;

	private Vector3 point2;

	public  Vector3 angleOffset;

	public Material arrowMat;

    public bool show = true;

	// Use this for initialization
	void Start () {
	
	}

	public  void  ChangeColor(Color color)
	{
		arrowMat.SetColor("_Color",color);
	}

	// Called once per frame after all Update calls
	void LateUpdate () {
        // With no look target the arrow is hidden and target is never read.
        if (lookTarget == null)
        {
            this.transform.localScale = Vector3.zero;
            return;
        }
		transform.position=target.position;
		transform.LookAt(lookTarget.transform.position);
		transform.eulerAngles=new Vector3(0,transform.eulerAngles.y,0);
		// The offset applied here was computed at the end of the previous frame.
		transform.Rotate(angleOffset);

		point = lookTarget.transform.position;

		// Putting the point at the arrow's height makes this a horizontal distance, so the arrow
		// shows only between 20 and 3000 units.
		point.y = transform.position.y;

		if( Vector3.Distance(point,transform.position)<20 || Vector3.Distance(point,transform.position)>3000){
			transform.localScale = Vector3.zero;
		}else{
			transform.localScale = Vector3.one;
		}

        if (!show)
        {
            transform.localScale = Vector3.zero;
        }

        point = target.forward;
        point.y = 0;
        point = point.normalized;

        point2 = transform.forward;
        point2.y = 0;
        point2 = point2.normalized;
		// Angle returns 0 to 180 degrees, so value runs from 0 to 1. At 45 degrees, angle is -45
		// and value is 0.5, which gives x 7.5 and z 10 with the defaults of 15 and 20.
		float angle = Vector3.Angle(point, point2)-90;

		float value = Mathf.Abs(angle) / 90;

		angleOffset.x = value * value1;

		angleOffset.z = (1- value) * value2;
	}
}
