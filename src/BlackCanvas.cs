/*
 * Fades a UI Image to black and back with DOTween while notifying subscribers. startBlack adds
 * setSortOrderHigh to action, runs action, then fades alpha to 1 over blackTime. After a further
 * duringTime, endBlack runs startaction1 and fades alpha to 0 over whiteTime. endAction then runs
 * endaction, which now includes setSortOrderBottom.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class BlackCanvas : MonoBehaviour
{

    public Image image;

    public float blackTime = 1f;

    public float whiteTime = 0.5f;

    public float duringTime = 0.5f;

    public UnityAction action;
    public UnityAction endaction;
    public UnityAction startaction1;

    /// <summary>
    /// Set to the first instance whose Start runs; later instances leave it unchanged.
    /// </summary>
    public static BlackCanvas single;
    void Start()
    {
        image = GetComponent<Image>();
        if (single == null)
        {
            single = this;
        }
    }

    void Update()
    {

    }


    public void startBlack()
    {
        action += setSortOrderHigh;
        if (action != null)
        {
            action();
        }
        image.DOFade(1f, blackTime).OnComplete(
            delegate()
            {
                // Invoked by name, so renaming endBlack breaks the chain; the defaults give 1 +
                // 0.5 + 0.5 = 2 s in total.
                Invoke("endBlack", duringTime);
            }
            );
    }


    public void setSortOrderHigh()
    {
        GetComponent<Canvas>().sortingOrder = 2;
    }

    public void setSortOrderBottom()
    {
        GetComponent<Canvas>().sortingOrder = -2;
    }


    public  void endBlack(){
        endaction += setSortOrderBottom;
        if (startaction1 != null)
        {
            startaction1();
        }
        image.DOFade(0f, whiteTime).OnComplete(endAction);
    }

    public void clearActions()
    {
        if (action != null)
        {
            action = null;
        }
        if (endaction != null)
        {
            endaction =  null;
        }

        if (startaction1 != null)
        {
            startaction1 = null;
        }
    }

    public void endAction(){
        if (endaction != null)
        {
            endaction();
        }
    }
}
