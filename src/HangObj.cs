using UnityEngine;

/// <summary>
/// A load for the player's hook. It hangs still on the hook and falls free when dropped.
/// </summary>
public class HangObj : MonoBehaviour
{
    private HelicopterHook hook;

    public void SetHooked()
    {
        hook = CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().hook;
        hook.HookedObj = gameObject;
        transform.parent = hook.transform;
        transform.localPosition = Vector3.zero;
        GetComponent<Rigidbody>().isKinematic = true;
    }

    public void SetUnHooked()
    {
        hook.HookedObj = null;
        transform.parent = null;
        GetComponent<Rigidbody>().isKinematic = false;
    }
}
