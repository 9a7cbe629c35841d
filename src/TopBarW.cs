/*
 * Drives the top bar's daily, settings, first-purchase and cash buttons, pushing each one's panel
 * onto the widget stack and tracking which button shows as chosen. Clicking a button that is
 * already chosen goes back instead. 0.6 seconds after any of the toggle clicks,
 * ChechTweenOverButtonState checks whether the top widget has been deactivated, and if so it
 * finishes the pop and clears the choices. Notifications and the daily-bonus event refresh the
 * daily button's light. GetFirstPurchaseReward opens the first-purchase tip panel and starts its
 * animation.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using eeGames.Widget;

public class TopBarW : Widget {

    public ThreeStateButton settingButton;
    public ThreeStateButton dailyButton;
    public ThreeStateButton firstPuechaseButton;


    public Button cashButton;
    
	
	protected override void Awake () {

        dailyButton._button.onClick.AddListener(OnDailyClick);
        cashButton.onClick.AddListener(OnCashClick);
        settingButton._button.onClick.AddListener(OnSettingClick);
        firstPuechaseButton._button.onClick.AddListener(OnFirstPuechaseClick);
	}
    void Start()
    {
        SetAllUnchoosed();
        NotificationCenter.DefaultCenter.AddObserver(this, "SetAllUnchoosed");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshRedPointSymbol");
        DailyBonusControl.OnGetReward += FreshRedPointSymbol;
        // The light is on only while HasGotAdsReward returns false.
        dailyButton.SetLight(!DailyBonusControl.HasGotAdsReward());
    }

    public void FreshRedPointSymbol()
    {
        // Reads the reward state three seconds after the event rather than at once.
        DOVirtual.DelayedCall(3f, () => {
            dailyButton.SetLight(!DailyBonusControl.HasGotAdsReward());
        });
    }

    public void OnBack()
    {
        SetAllUnchoosed();
        // Pops only when the stack holds at least one widget, so on an empty stack a back press
        // just clears the choices.
        if (wSingleton<WidgetManager>.Instance.nowStackSize >= 1)
        {
            wSingleton<WidgetManager>.Instance.Pop(true);
        }
    }

    void OnDestroy()
    {
       
        dailyButton._button.onClick.RemoveListener(OnDailyClick);
        cashButton.onClick.RemoveListener(OnCashClick);
        settingButton._button.onClick.RemoveListener(OnSettingClick);
        DailyBonusControl.OnGetReward -= FreshRedPointSymbol;
        DestroyWidget();
    }

    void OnShopClick()
    {
        SetAllUnchoosed();
        wSingleton<WidgetManager>.Instance.Push(WidgetName.ShopPanle);
    }

    public void OnCashClick()
    {
        OnShopClick();
    }

    public void OnDailyClick()
    {
        // First click pushes DailyPanel and marks this button chosen; a click on the already
        // chosen button goes back instead.
        if (!dailyButton.choosed)
        {
            wSingleton<WidgetManager>.Instance.Push(WidgetName.DailyPanel);
            // SetAllUnchoosed runs before SetChoosed(true) so the clicked button ends up as the
            // only chosen one.
            SetAllUnchoosed();
            dailyButton.SetChoosed(true);
        }
        else
            OnBack();

        // Invoke finds the method by its string name, so renaming ChechTweenOverButtonState
        // silently breaks this call and the two like it below.
        Invoke("ChechTweenOverButtonState",0.6f);

    }

    public void ChechTweenOverButtonState()
    {
        if (wSingleton<WidgetManager>.Instance.nowStackSize >= 1)
        {
            // If the top widget has already been deactivated, SetPopOver is called with its Id and
            // every bar button is reset to unchosen.
            if (!wSingleton<WidgetManager>.Instance.GetTopWidget().gameObject.activeSelf)
            {
                wSingleton<WidgetManager>.Instance.SetPopOver(wSingleton<WidgetManager>.Instance.GetTopWidget().Id);
                SetAllUnchoosed();
            }
        }
    }

    public void OnSettingClick()
    {
        if (!settingButton.choosed)
        {
            wSingleton<WidgetManager>.Instance.Push(WidgetName.SettingPanel);
            SetAllUnchoosed();
            settingButton.SetChoosed(true);
            UITween.ShowTween("SettingButton");
        }
        else
        { 
            OnBack();
            UITween.HideTween("SettingButton");
        }
           

        Invoke("ChechTweenOverButtonState", 0.6f);
    }
    public void OnFirstPuechaseClick()
    {
        if (!firstPuechaseButton.choosed)
        {
            wSingleton<WidgetManager>.Instance.Push(WidgetName.FirstPuechasePanel);
            SetAllUnchoosed();
            firstPuechaseButton.SetChoosed(true);
        }
        else
            OnBack();
        Invoke("ChechTweenOverButtonState", 0.6f);
    }

    public void SetAllUnchoosed()
    {
        dailyButton.SetChoosed(false);
        settingButton.SetChoosed(false);
        firstPuechaseButton.SetChoosed(false);
    }


    public void GetFirstPurchaseReward()
    {

        // Waits one second before pushing the tip panel and one more before calling PlayAnim, so
        // the animation starts two seconds after this call.
        DOVirtual.DelayedCall(1,()=> { 
        wSingleton<WidgetManager>.Instance.Push(WidgetName.FirstPuechaseTipPanel);
        var _widget = wSingleton<WidgetManager>.Instance.GetWidget(WidgetName.FirstPuechaseTipPanel) as FirstPurchaseTipW;
        DOVirtual.DelayedCall(1, () =>{
            _widget.PlayAnim();
        });
        });
    }

}
