/*
 * Holds one wheel's collider, visual transform, friction and drive settings as plain data with no
 * logic. Being serializable, it can be edited inline wherever a component stores one.
 */
using System;
using UnityEngine;

[System.Serializable]
public class WheelControl {
    [SerializeField]
    public WheelCollider Collider;
    [SerializeField]
    public float  nomralStiffness;
    [SerializeField]
    public WheelFrictionCurve fwheelFrinctionCure;
    [SerializeField]
    public Transform Transform;
    [SerializeField]
    public float Rotation;
    [SerializeField]
    public float SteerAngle;
    [SerializeField]
    public float Torque;
    [SerializeField]
    public bool HasSteering;
    [SerializeField]
    public bool HasTorque;
    [SerializeField]
    public bool HasEBrake;
}
