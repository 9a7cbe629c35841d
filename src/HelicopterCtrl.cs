using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The task gear of the player's helicopter: the ladder, the hook and the water.
/// </summary>
public class HelicopterCtrl : MonoBehaviour
{
    public HelicopterLadder ladder;

    public HelicopterHook hook;

    // A trigger tagged Water that puts out the fires it touches.
    public GameObject water;

    /// <summary>
    /// Moves the aircraft onto target over the given seconds (0: at once), then calls onArrived.
    /// </summary>
    public void SetToPosition(Transform target, float time, Action onArrived)
    {
        Rigidbody body = GetComponent<Rigidbody>();
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;
        if (time <= 0)
        {
            transform.position = target.position;
            onArrived();
            return;
        }
        transform.DOLocalMove(target.position, time).OnComplete(delegate { onArrived(); });
    }

    public void OpenWater()
    {
        water.SetActive(true);
    }

    public void CloseWater()
    {
        water.SetActive(false);
    }
}
