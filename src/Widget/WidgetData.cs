using UnityEngine;
using eeGames.Widget;

/// <summary>
/// One WidgetDatabase entry: the panel's name and the prefab that WidgetManager.Push copies.
/// </summary>
[System.Serializable]
public class WidgetData
{
    public WidgetName Id;
    public Widget Prefab;
}
