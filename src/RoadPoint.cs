using UnityEngine;

/// <summary>
/// One point of a road that AICar drives along; the last point has no next.
/// </summary>
public class RoadPoint : MonoBehaviour
{
    public RoadPoint next;
}
