using UnityEngine;

/// <summary>
/// A task's pad. succeed is set while the aircraft's ParkCube is in center and, where needLanded,
/// the aircraft has landed; it keeps its last value while the pad is hidden.
/// </summary>
public class ParkArea : MonoBehaviour
{
    public AreaTrigger center;

    public Transform bestStopPosition;

    public bool needLanded;

    public bool succeed;

    void Update()
    {
        succeed = center.target != null
            && (!needLanded || center.target.root.GetComponent<Helicopter>().state == Helicopter.HelicoperState.Land);
    }
}
