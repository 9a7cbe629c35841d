/*
 * Counts colliders on groundLayer layers entering this trigger and remembers the latest one. Any
 * such collider leaving resets both the count and the target.
 */
using UnityEngine;

public class HookTrigger : MonoBehaviour
{
    public int hitCount = 0;
    public LayerMask groundLayer;
    public Transform target;

    void OnTriggerEnter(Collider other)
    {
        // 1 << layer is that layer's mask bit; layer 8 gives 256.
        if ((1 << other.gameObject.layer & groundLayer.value) != 0)
        {
            hitCount++;
            target = other.transform;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if ((1 << other.gameObject.layer & groundLayer.value) != 0)
        {
            hitCount = 0;
            target = null;
        }
    }
}
