using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the aircraft's ParkCube: the route people walk from the pad into the aircraft.
/// </summary>
public class BusRoadInfo : MonoBehaviour
{
    public List<Transform> list = new List<Transform>();
}
