/*
 * Orbits the camera with the TX and TY touch axes and an optional slow auto-spin. Pitch is clamped
 * to 2..89, and the Euler angles ease toward that target. The ResetCamera notification returns the
 * target to the starting angle.
 */
using UnityEngine;
using CnControls;

public class CameraTouchCtrl : MonoBehaviour {

    public float speed = 0.5f;
    public Vector3 angle = Vector3.zero;
    Vector3 nowAngle;
    public bool autoRoat = true;
    Vector3 oldAngle;
	void Start ()
    {
        oldAngle = angle;
        NotificationCenter.DefaultCenter.AddObserver(this, "ResetCamera");
        // Sensitivity is scaled by screen width: at 1600 pixels wide, 0.5 becomes 0.25.
        speed = 800f / Screen.width * speed;
	}

    void ResetCamera(NotificationCenter.Notification note)
    {
        // Drops whole turns from the yaw, so 725 becomes 5 and easing back does not spin several
        // times.
        nowAngle.y -= (int)(nowAngle.y/360f)*360;
        angle = oldAngle;
    }

    float scale = 0;
	// Update is called once per frame
	void Update ()
    {

        angle.y += CnInputManager.GetAxis("TX") * speed * Time.deltaTime;
        angle.x -= CnInputManager.GetAxis("TY") * speed * Time.deltaTime;

        if (autoRoat)
        {
            angle.y -= 10 * Time.deltaTime;
        }
        if (angle.x > 89)
        {
            angle.x = 89;
        }
        if (angle.x < 2)
        {
            angle.x = 2;
        }
        nowAngle = Vector3.Lerp(nowAngle, angle, 5 * Time.deltaTime);
        transform.eulerAngles = nowAngle;

	}
}
