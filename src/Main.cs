using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// The game's data: Sington() loads the data file (Resources/gde_data) once and gives the one
/// Main, which holds the user's record.
/// </summary>
public class Main : MonoBehaviour
{
    static Main single;

    GDEUserDataData userData;

    public static Main Sington()
    {
        if (single == null)
        {
            GDEDataManager.Init("gde_data");
            single = new GameObject("Main").AddComponent<Main>();
        }
        return single;
    }

    public GDEUserDataData GetUserData()
    {
        if (userData == null)
        {
            GDEDataManager.DataDictionary.TryGetCustom(GetKeysBySchema("UserData")[0], out userData);
        }
        return userData;
    }

    /// <summary>
    /// The keys of the records of that schema, in the data file's order.
    /// </summary>
    public List<string> GetKeysBySchema(string schema)
    {
        List<string> keys = new List<string>();
        foreach (KeyValuePair<string, object> pair in GDEDataManager.DataDictionary)
        {
            Dictionary<string, object> record = pair.Value as Dictionary<string, object>;
            if (record != null && (record["_gdeSchema"] as string) == schema)
            {
                keys.Add(pair.Key);
            }
        }
        return keys;
    }
}
