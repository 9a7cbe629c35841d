/*
 * Tests the menu widgets built on WidgetManager: the top bar's three-state buttons, ShopBtn,
 * DailyBtn, the first-purchase offer and its reward tip, and LevelEffects. The constructor
 * registers a WidgetDatabase whose panel prefabs sit under an inactive holder, so a test can open
 * real widgets by WidgetName. Bar assigns a TopBarW's buttons while it is inactive and then
 * activates it. Tests tap buttons through onClick, advance time with Engine.Frame and Engine.Run,
 * and read the result from the top of the widget stack through Top.
 */
using System;
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    GameObject holder;
    WidgetDatabase database;

    // The panel prefabs of the WidgetDatabase resource, under an inactive holder.
    public MenuTests()
    {
        holder = new GameObject("prefabs");
        database = ScriptableObject.CreateInstance<WidgetDatabase>();
        // The holder is deactivated before any panel is added, so the prefabs never run
        // themselves.
        holder.SetActive(false);
        Engine.RegisterResource("WidgetDatabase", database);
        // The shop prefab gets a coins object, which the ShopBtn test expects to be active in the
        // opened shop.
        Panel<ShopPanel>(WidgetName.ShopPanle).coins = Child(holder.transform, "coins");
        Panel<Widget>(WidgetName.DailyPanel);
        Panel<Widget>(WidgetName.SettingPanel);
        Panel<Widget>(WidgetName.FirstPuechasePanel);
    }

    static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Adds T on a holder child named after the id and records it in the database under that id, so
    /// a later push of the id can find this prefab.
    /// </summary>
    T Panel<T>(WidgetName id) where T : Widget
    {
        T prefab = Child(holder.transform, id.ToString()).AddComponent<T>();
        database.Add(new WidgetData { Id = id, Prefab = prefab });
        return prefab;
    }

    /// <summary>
    /// Builds a state button with its Button and two image children; the tests read its choosed
    /// flag and whether choosedImage and lightImage are active.
    /// </summary>
    static ThreeStateButton StateButton(Transform bar, string name)
    {
        ThreeStateButton b = Child(bar, name).AddComponent<ThreeStateButton>();
        b._button = b.gameObject.AddComponent<Button>();
        b.choosedImage = Child(b.transform, "choosed");
        b.lightImage = Child(b.transform, "light");
        return b;
    }

    /// <summary>
    /// Fields are assigned while the bar is inactive so they are in place before its components run
    /// on activation; the frame then lets it start.
    /// </summary>
    static TopBarW Bar()
    {
        GameObject go = new GameObject("TopBar");
        go.SetActive(false);
        TopBarW bar = go.AddComponent<TopBarW>();
        bar.settingButton = StateButton(go.transform, "setting");
        bar.dailyButton = StateButton(go.transform, "daily");
        bar.firstPuechaseButton = StateButton(go.transform, "first");
        bar.cashButton = Child(go.transform, "cash").AddComponent<Button>();
        go.SetActive(true);
        Engine.Frame(0.02f);
        return bar;
    }

    /// <summary>
    /// The widget currently on top of WidgetManager's stack.
    /// </summary>
    static Widget Top { get { return WidgetManager.Instance.GetTopWidget(); } }

    [Fact]
    public void TopBar_TapOpensItsPanel_ASecondTapClosesIt()
    {
        // A tween named SettingButton starts at scale zero; the test expects it to grow to one
        // while the setting panel is open and shrink back to zero when it closes.
        UITween gear = new GameObject("gear").AddComponent<UITween>();
        gear.tweenName = "SettingButton";
        gear.transform.localScale = Vector3.zero;
        TopBarW bar = Bar();

        bar.dailyButton._button.onClick.Invoke();
        Widget daily = Top;
        Assert.Equal(WidgetName.DailyPanel, daily.Id);
        Assert.True(bar.dailyButton.choosed && bar.dailyButton.choosedImage.activeSelf);
        // Tapping setting while daily is open should put setting on top and leave daily unchosen.
        bar.settingButton._button.onClick.Invoke();
        Engine.Run(1f);
        Assert.Equal(WidgetName.SettingPanel, Top.Id);
        Assert.Equal(Vector3.one, gear.transform.localScale);
        Assert.True(bar.settingButton.choosed);
        Assert.False(bar.dailyButton.choosed);

        Widget setting = Top;
        bar.settingButton._button.onClick.Invoke();
        Engine.Run(1f);
        // Unity's overloaded == reports a destroyed object as null, which is why this compares
        // rather than using Assert.Null.
        Assert.True(setting == null);
        Assert.Same(daily, Top);
        Assert.Equal(Vector3.zero, gear.transform.localScale);
        Assert.False(bar.settingButton.choosed);

        // Cash opens the shop on top of daily, giving a stack of two.
        bar.cashButton.onClick.Invoke();
        Assert.Equal(WidgetName.ShopPanle, Top.Id);
        Assert.Equal(2, WidgetManager.Instance.nowStackSize);
    }

    [Fact]
    public void ShopBtn_ClosesAnOpenShop_OrSwapsTheTopPanelForIt()
    {
        Application.loadedLevelName = "ingame";
        ShopBtn shop = new GameObject("shop").AddComponent<ShopBtn>();
        WidgetManager.Instance.Push(WidgetName.DailyPanel);
        // With daily open, a click swaps daily for the shop, so the stack stays at one; the new
        // top starts at scale zero and reaches one within 0.5 s.
        shop.shopClick();
        Assert.Equal(1, WidgetManager.Instance.nowStackSize);
        Assert.Equal(Vector3.zero, Top.transform.localScale);
        Engine.Run(0.5f);
        Assert.Equal(Vector3.one, Top.transform.localScale);
        Assert.True(((ShopPanel)Top).coins.activeSelf);
        // A click while the shop is open closes it and empties the stack.
        shop.shopClick();
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
    }

    [Fact]
    public void APanelThatHidItself_IsPoppedAndUnchosen()
    {
        TopBarW bar = Bar();
        bar.firstPuechaseButton._button.onClick.Invoke();
        Widget panel = Top;
        Assert.True(bar.firstPuechaseButton.choosed);
        // Deactivating the panel directly should, within 0.7 s, pop and destroy it and unchoose
        // its button.
        panel.gameObject.SetActive(false);
        Engine.Run(0.7f);
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
        Assert.True(panel == null);
        Assert.False(bar.firstPuechaseButton.choosed);
    }

    [Fact]
    public void DailyBtn_OpensTheDailyPanel_OnAFirstStartAndANewDay_OnlyOnceADay()
    {
        // With no day stored yet, the first DailyBtn opens the daily panel and stores today's day
        // of the year.
        new GameObject("daily").AddComponent<DailyBtn>();
        Engine.Frame(0.02f);
        Assert.Equal(WidgetName.DailyPanel, Top.Id);
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("oldDailyDayNumber"));
        WidgetManager.Instance.Pop();

        // On the same day, a second DailyBtn opens nothing.
        new GameObject("daily").AddComponent<DailyBtn>();
        Engine.Frame(0.02f);
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);

        // Storing a different day simulates a new day: on day 40 this stores 41, and on day 365 it
        // stores 1. The panel should open again and the stored day should return to today.
        PlayerPrefs.SetInt("oldDailyDayNumber", DateTime.Now.DayOfYear % 365 + 1);
        new GameObject("daily").AddComponent<DailyBtn>();
        Engine.Frame(0.02f);
        Assert.Equal(WidgetName.DailyPanel, Top.Id);
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("oldDailyDayNumber"));
    }

    [Fact]
    public void TakingTheAdsReward_PutsTheDailyLightOutThreeSecondsLater()
    {
        TopBarW bar = Bar();
        // The daily light is on while the ads reward has not been taken.
        Assert.True(bar.dailyButton.lightImage.activeSelf);
        DailyBonusControl.GetAdsReward();
        Assert.True(DailyBonusControl.HasGotAdsReward());
        // The light should still be on at 2.9 s and off by 3.1 s; a bar built afterwards starts
        // with it off.
        Engine.Run(2.9f);
        Assert.True(bar.dailyButton.lightImage.activeSelf);
        Engine.Run(0.2f);
        Assert.False(bar.dailyButton.lightImage.activeSelf);
        Assert.False(Bar().dailyButton.lightImage.activeSelf);
    }

    [Fact]
    public void FirstPurchaseRewardButton_ShowsFromTheLevelCount_OnlyWhileUnpaid()
    {
        FirstPurchaseRewardButton button = new GameObject("offer").AddComponent<FirstPurchaseRewardButton>();
        int shown = 0;
        button.firstShowAction.AddListener(() => shown++);
        PlayerPrefs.SetInt(ZenmerexGames.Rateme.RatemeLevelHandler.PlayedLevelCountKey, 2);
        // With 2 played levels the offer is expected to be hidden after 0.6 s.
        Engine.Run(0.6f);
        Assert.False(button.gameObject.activeSelf);

        PlayerPrefs.SetInt(ZenmerexGames.Rateme.RatemeLevelHandler.PlayedLevelCountKey, 3);
        // At 3 levels it shows, but firstShowAction fires only once over two checks.
        Assert.True(button.CheckButtonState());
        Assert.True(button.CheckButtonState());
        Assert.Equal(1, shown);

        // Once a purchase is counted, CheckAllButtonState hides the offer.
        ZallalinSDK.Instance().PurchaseCount = 1;
        FirstPurchaseRewardButton.CheckAllButtonState();
        Assert.False(button.gameObject.activeSelf);
    }

    // The purchase is made (the test's own call), and its call opens the reward tip.
    FirstPurchaseTipW Purchase(TopBarW bar)
    {
        // Registers the tip panel with its reward pieces: one coin animation aimed at a counter 5
        // units up, a two-frame UiAnimation, and two particle objects.
        FirstPurchaseTipW tip = Panel<FirstPurchaseTipW>(WidgetName.FirstPuechaseTipPanel);
        GetRewardAnim anim = Child(tip.transform, "coins").AddComponent<GetRewardAnim>();
        anim.icon = Child(anim.transform, "icon");
        anim.target = Child(tip.transform, "counter").transform;
        anim.target.localPosition = new Vector3(0, 5, 0);
        tip.anims = new[] { anim };
        tip.uiAnimation = tip.gameObject.AddComponent<UiAnimation>();
        tip.uiAnimation.image = tip.gameObject.AddComponent<Image>();
        tip.uiAnimation.frames = new[] { new Sprite(), new Sprite() };
        tip.particl = new[] { Child(tip.transform, "p0"), Child(tip.transform, "p1") };
        // The purchase count is set before the reward call, which then pushes the tip after 2.1 s.
        ZallalinSDK.Instance().PurchaseCount = 1;
        bar.GetFirstPurchaseReward();
        Engine.Run(2.1f);
        return (FirstPurchaseTipW)Top;
    }

    [Fact]
    public void FirstPurchaseReward_AddsTheCoins_UnlocksTheFirstTwoCars_AndClosesTheTip()
    {
        FirstPurchaseTipW tip = Purchase(Bar());
        // The tip's animation is expected to show its first frame.
        Assert.Same(tip.uiAnimation.frames[0], tip.uiAnimation.image.sprite);
        Engine.Run(4f);
        Assert.Equal(101000, Main.Sington().GetUserData().money);
        // The coin total is expected to be the same in the user data and in PlayerPrefs under
        // User_money.
        Assert.Equal(101000, PlayerPrefs.GetInt("User_money"));
        GDECarData car;
        foreach (string key in new[] { "Car1", "Car2", "Car3" })
        {
            GDEDataManager.DataDictionary.TryGetCustom(key, out car);
            // Car1 and Car2 are expected to be unlocked, and Car3 not.
            Assert.Equal(key != "Car3", car.isunlcok);
        }
        // The reward also turns interstitials off and hides the particles and the coin animation.
        Assert.True(ZallalinSDK.Instance().InterstitialsOff);
        Assert.False(tip.particl[0].activeSelf || tip.anims[0].gameObject.activeSelf);
        Engine.Run(1.5f);
        // A further 1.5 s later the tip has been destroyed and the stack is empty.
        Assert.True(tip == null);
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
    }

    [Fact]
    public void FirstPurchaseReward_InTheGarage_UnlocksTheGaragesCars()
    {
        Garage garage = new GameObject("garage").AddComponent<Garage>();
        Purchase(Bar());
        Engine.Run(4f);
        // With a Garage in the scene, its first two cars are expected to unlock and its third to
        // stay locked.
        Assert.True(garage.cars[0].isunlcok && garage.cars[1].isunlcok);
        Assert.False(garage.cars[2].isunlcok);
    }

    [Fact]
    public void LevelEffects_GrowsAndFades_ThenSnapsBack()
    {
        GameObject go = new GameObject("effect");
        // LevelEffects is added while inactive, so its Image is already red when it starts.
        go.SetActive(false);
        go.AddComponent<Image>().color = Color.red;
        LevelEffects effect = go.AddComponent<LevelEffects>();
        go.SetActive(true);
        go.transform.localScale = Vector3.zero;
        effect.Show();
        Engine.Run(0.2f);
        // Starting from scale zero, Show grows the effect past 0.5 by 0.2 s; by 0.4 s it is back
        // at zero with its color red again.
        Assert.True(go.transform.localScale.x > 0.5f);
        Engine.Run(0.2f);
        Assert.Equal(Vector3.zero, go.transform.localScale);
        Assert.Equal(Color.red, go.GetComponent<Image>().color);
    }
}
