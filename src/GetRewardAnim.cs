using UnityEngine;
using DG.Tweening;

/// <summary>
/// PlayAnim sends a copy of the reward icon from here to the target (the counter it adds to) in
/// animTime seconds; the copy is destroyed on arrival.
/// </summary>
public class GetRewardAnim : MonoBehaviour
{
    public GameObject icon;
    public Transform target;
    public float animTime = 1f;

    public void PlayAnim()
    {
        GameObject copy = (GameObject)Instantiate(icon, transform.position, Quaternion.identity);
        copy.transform.SetParent(target);
        copy.transform.DOLocalMove(Vector3.zero, animTime).OnComplete(() => Destroy(copy));
    }
}
