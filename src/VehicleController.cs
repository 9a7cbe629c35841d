using UnityEngine;

/// <summary>
/// What AudioCtrl reads of a car: the input axis that drives it and its body.
/// </summary>
public class VehicleController : MonoBehaviour
{
    public string ThrottleAxisName = "Vertical";
    public Rigidbody rigibody;
}
