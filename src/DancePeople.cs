using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A person waiting for rescue. WalkToTarget walks a route; at its end the person is aboard and
/// the object turns inactive.
/// </summary>
public class DancePeople : MonoBehaviour
{
    public bool isMale;

    public bool iskids;

    public float speed = 2f;

    private List<Transform> route;

    private int routeIndex;

    public void WalkToTarget(List<Transform> list)
    {
        route = list;
        routeIndex = 0;
    }

    void Update()
    {
        if (route == null)
        {
            return;
        }
        Vector3 point = route[routeIndex].position;
        transform.position = Vector3.MoveTowards(transform.position, point, speed * Time.deltaTime);
        if (transform.position == point)
        {
            routeIndex++;
            if (routeIndex >= route.Count)
            {
                route = null;
                gameObject.SetActive(false);
            }
        }
    }
}
