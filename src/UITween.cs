using UnityEngine;
using DG.Tweening;

/// <summary>
/// A UI part that ShowTween scales up to full size and HideTween scales down to nothing, found by
/// its tweenName among the active parts.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    public float duration = 0.3f;

    public static void ShowTween(string name)
    {
        Play(name, Vector3.one);
    }

    public static void HideTween(string name)
    {
        Play(name, Vector3.zero);
    }

    static void Play(string name, Vector3 scale)
    {
        foreach (UITween part in FindObjectsOfType<UITween>())
        {
            if (part.tweenName == name)
            {
                part.transform.DOKill();
                part.transform.DOScale(scale, part.duration);
            }
        }
    }
}
