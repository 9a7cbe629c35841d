namespace eeGames.Widget
{
    /// <summary>
    /// The panels that WidgetManager can push; each has its entry in the WidgetDatabase.
    /// </summary>
    public enum WidgetName
    {
        ShopPanle,
        DailyPanel,
        SettingPanel,
        FirstPuechasePanel,
        FirstPuechaseTipPanel
    }
}
