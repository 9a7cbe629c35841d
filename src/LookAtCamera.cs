using UnityEngine;

/// <summary>
/// Turns upright to face the main camera.
/// </summary>
public class LookAtCamera : MonoBehaviour
{
    void Update()
    {
        if (Camera.main == null)
        {
            return;
        }
        Vector3 point = Camera.main.transform.position;
        point.y = transform.position.y;
        transform.LookAt(point);
    }
}
