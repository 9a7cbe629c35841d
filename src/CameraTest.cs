/*
 * Follows target from distance units back along the camera's own forward. The view angle eases
 * toward the target's Euler angles using separate per-second damping for each axis. OnGUI prints
 * both rotations for debugging.
 */
using UnityEngine;

public class CameraTest : MonoBehaviour {
    public Transform target;
    public float distance = 5;

    float oldz;
    public Vector3 angleOffset;
    public Vector3 angleDamping;
    public bool autoRotate;
    public Vector3 wantAngle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
       
        // LerpAngle takes the short way around the circle, so easing from 350 toward 10 passes
        // through 0 rather than back through 180.
        wantAngle.x = Mathf.LerpAngle(wantAngle.x, target.eulerAngles.x, angleDamping.x  * Time.deltaTime);
        wantAngle.y = Mathf.LerpAngle(wantAngle.y, target.eulerAngles.y, angleDamping.y * Time.deltaTime);
        if (angleDamping.z != 0)
        {
            wantAngle.z = Mathf.LerpAngle(wantAngle.z, target.eulerAngles.z, angleDamping.z * Time.deltaTime);
        }
       
        if (angleDamping.z == 0)
        {
            // With z damping at zero, roll eases toward upright or upside-down at rate 2. A target
            // roll of 120 pulls wantAngle.z toward 180, and one of 30 pulls it toward 0. Without
            // autoRotate, roll is left unchanged.
            if (target.eulerAngles.z > 90 && target.eulerAngles.z < 270)
            {
                if (autoRotate)
                    wantAngle.z = Mathf.LerpAngle(wantAngle.z, 180, 2f * Time.deltaTime);
            }
            else
            {
                if (autoRotate)
                    wantAngle.z = Mathf.LerpAngle(wantAngle.z, 0, 2f * Time.deltaTime);
            }
        }
        // This uses the forward vector from the previous frame's rotation, because the rotation is
        // only set on the next line.
        transform.position = target.position - transform.forward * distance;
        transform.rotation = Quaternion.Euler(wantAngle) * Quaternion.Euler(angleOffset);

	}

    [ContextMenu("ShowTest")]
    void ShowInfo()
    {
    }

    void OnGUI()
    {
        GUI.TextArea(new Rect(10, 10, 150, 100), target.rotation.ToString() + "\n" + transform.rotation.ToString());
    }
}
