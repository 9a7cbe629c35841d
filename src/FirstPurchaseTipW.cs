/*
 * Plays a first-purchase celebration and then grants its reward. PlayAnim starts the UI animation,
 * waits four seconds, then plays and hides each reward animation, hides two particle objects and
 * calls GetReward. After that it waits for the first animation's duration and pops the top widget.
 * GetReward adds coinNumber to the user's money. It then either lets a Garage in the scene handle
 * the rest, or marks the first two car records unlocked itself. Finally it closes interstitials
 * and posts "FreashPage".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using eeGames.Widget;
using GameDataEditor;

using Object = UnityEngine.Object;

public class FirstPurchaseTipW : Widget
{
    public GetRewardAnim[] anims;
    public UiAnimation uiAnimation;
    public GameObject[] particl;
    public int coinNumber=100000;

    public List<GameDataEditor.GDECarData> cars = new List<GameDataEditor.GDECarData>();

    protected override void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    [ContextMenu("PlayAnim")]
    public void PlayAnim()
    {
        uiAnimation.StartPlay();

        // The trailing true on each DelayedCall makes DOTween ignore Unity's time scale, so the
        // sequence still runs while time is scaled to zero.
        DOVirtual.DelayedCall(4, () => {

            foreach (var anim in anims)
            {
                anim.PlayAnim();
                anim.gameObject.SetActive(false);
            }
            particl[0].SetActive(false);
            particl[1].SetActive(false);
            UITween.HideTween("Congratulation");

            GetReward();

            // Only the first animation's animTime sets the wait for all of them, so anims needs at
            // least one entry.
            DOVirtual.DelayedCall(anims[0].animTime, () => { 
                wSingleton<WidgetManager>.Instance.Pop(true);
            }, true);
        }, true);
    }

    public void GetReward()
    {
        Main.Sington().GetUserData().money += coinNumber;
        if (FindObjectOfType<Garage>() != null)
        {
            FindObjectOfType<Garage>().firstPurchaseReward();
        }
        else
        {
            // Loads every car record under the "Car" schema into cars, and needs at least two keys
            // for the unlock lines below.
            List<string> _keys = Main.Sington().GetKeysBySchema("Car");
            for (int i = 0; i < _keys.Count; i++)
            {
                GameDataEditor.GDECarData _Data;
                GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom(_keys[i], out _Data);
                cars.Add(_Data);
            }
            cars[0].isunlcok = true;
            cars[1].isunlcok = true;

        }
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
    }

    void OnDestroy()
    {
        DestroyWidget();
    }
}
