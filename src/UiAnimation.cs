using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// StartPlay shows the frames on the image one after another, frameTime seconds each.
/// </summary>
public class UiAnimation : MonoBehaviour
{
    public Image image;
    public Sprite[] frames;
    public float frameTime = 0.1f;

    public void StartPlay()
    {
        StopAllCoroutines();
        StartCoroutine(Play());
    }

    IEnumerator Play()
    {
        foreach (Sprite frame in frames)
        {
            image.sprite = frame;
            yield return new WaitForSeconds(frameTime);
        }
    }
}
