using UnityEngine;
using DG.Tweening;

/// <summary>
/// The rescue ladder under the helicopter: it unrolls down and rolls up, then hides.
/// </summary>
public class HelicopterLadder : MonoBehaviour
{
    public float time = 1f;

    public void PlayDown()
    {
        transform.localScale = new Vector3(1, 0, 1);
        transform.DOScale(Vector3.one, time);
    }

    public void PlayUp()
    {
        transform.DOScale(new Vector3(1, 0, 1), time).OnComplete(delegate { gameObject.SetActive(false); });
    }
}
