using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the people prefab loader and the people rescued so far.
/// </summary>
public class BusContainer : MonoBehaviour
{
    private static BusContainer single;

    public GameObject peoplePrefabLoader;

    public List<DancePeople> inbusPersons = new List<DancePeople>();

    public static BusContainer GetSington()
    {
        if (single == null)
        {
            single = FindObjectOfType<BusContainer>();
        }
        return single;
    }
}
