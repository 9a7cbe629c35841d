using UnityEngine;
using DG.Tweening;

/// <summary>
/// The hook on its rope: it goes down by length, and HookedObj hangs on it.
/// </summary>
public class HelicopterHook : MonoBehaviour
{
    public float length = 10f;

    public float time = 4f;

    public GameObject HookedObj;

    private float upY;

    void Awake()
    {
        upY = transform.localPosition.y;
    }

    public void HookPlayDown()
    {
        transform.DOLocalMoveY(upY - length, time);
    }

    public void HookPlayUp()
    {
        transform.DOLocalMoveY(upY, time);
    }
}
