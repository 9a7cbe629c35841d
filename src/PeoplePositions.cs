using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The spots where the people of a task wait.
/// </summary>
public class PeoplePositions : MonoBehaviour
{
    public List<Transform> emptyGetInPosition = new List<Transform>();

    public Transform RandomGetInPosition()
    {
        return emptyGetInPosition[Random.Range(0, emptyGetInPosition.Count)];
    }
}
