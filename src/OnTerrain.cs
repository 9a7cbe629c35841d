using UnityEngine;

/// <summary>
/// A spawn waypoint that MakePositions snaps onto the ground.
/// </summary>
public class OnTerrain : MonoBehaviour
{
    /// <summary>
    /// 地面所在的层
    /// </summary>
    public LayerMask layer;

    /// <summary>
    /// Lands on the ground found within 100 units below, else within 100 above; with none it stays.
    /// </summary>
    public void setOnTerrain()
    {
        RaycastHit hit;
        if (Physics.Raycast(new Ray(transform.position, Vector3.down), out hit, 100f, layer)
            || Physics.Raycast(new Ray(transform.position, Vector3.up), out hit, 100f, layer))
        {
            transform.position = hit.point;
        }
    }
}
