using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// The garage scene's cars, loaded from the game data in the data file's order.
/// </summary>
public class Garage : MonoBehaviour
{
    public List<GDECarData> cars = new List<GDECarData>();

    void Awake()
    {
        foreach (string key in Main.Sington().GetKeysBySchema("Car"))
        {
            GDECarData car;
            GDEDataManager.DataDictionary.TryGetCustom(key, out car);
            cars.Add(car);
        }
    }

    /// <summary>
    /// The first purchase's reward: the first two cars unlock.
    /// </summary>
    public void firstPurchaseReward()
    {
        cars[0].isunlcok = true;
        cars[1].isunlcok = true;
    }
}
