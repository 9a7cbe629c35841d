/*
 * Plays a pop on an Image: it scales to full size while fading to clear, then instantly resets to
 * zero scale and the original color.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class LevelEffects : MonoBehaviour {

    public Color oldColor;
    public void Awake()
    {
        oldColor = GetComponent<Image>().color;
    }
    [ContextMenu("Show")]
    public void Show()
    {
        transform.DOScale(Vector3.one, 0.3f);
        // The delayed fade ends at 0.3 seconds, the same time as the scale.
        GetComponent<Image>().DOColor(Color.clear, 0.2f).SetDelay(0.1f).OnComplete(Anim2);
    }

    [ContextMenu("Anim2")]
    public void Anim2()
    {
        transform.DOScale(Vector3.zero, 0);
        GetComponent<Image>().DOColor(oldColor, 0);
    }

}
