/*
 * Checks the game-data records read by key from GDEDataManager.DataDictionary. Values come from
 * the data file unless PlayerPrefs holds a saved value under "<key>_<field>", which wins. Setters
 * save only values that change, and the reset methods delete the saved keys to restore the file's
 * values. Both tests call Main.Sington() before reading any records.
 */
using GameDataEditor;
using UnityEngine;
using Xunit;

public class GameDataTests : EngineTest
{
    /// <summary>
    /// Fails the test if no record of type T exists under the key, and otherwise returns the loaded
    /// record.
    /// </summary>
    static T Load<T>(string key) where T : IGDEData, new()
    {
        T record;
        Assert.True(GDEDataManager.DataDictionary.TryGetCustom(key, out record));
        return record;
    }

    [Fact]
    public void Records_LoadFromTheDataFile_SaveOnSet_AndResetToDefault()
    {
        Main.Sington();
        GDELevelDataData level = Load<GDELevelDataData>("Level1");
        GDESceneDataData scene = Load<GDESceneDataData>("Scene1");
        Assert.True(level.isunlcok);
        Assert.Equal(100, level.hp);
        Assert.Equal(180.5f, level.Time);
        Assert.Equal("Rescue", level.showName);
        Assert.Equal(0.8f, scene.light);
        Assert.Equal("ingame", scene.sceneName);

        level.hp = 40;
        level.showName = "Done";
        scene.light = 0.5f;
        scene.sceneName = "Garage";
        // Each setter saves immediately, under the record key and field name joined by an
        // underscore.
        Assert.Equal(40, PlayerPrefs.GetInt("Level1_hp"));
        Assert.Equal("Done", PlayerPrefs.GetString("Level1_showName"));
        // The saved value beats the file's.
        Assert.Equal(40, Load<GDELevelDataData>("Level1").hp);
        Assert.Equal(0.5f, Load<GDESceneDataData>("Scene1").light);

        // Reset_hp removes only the hp key. The showName saved earlier still overrides the file on
        // the next load.
        level.Reset_hp();
        Assert.Equal(100, level.hp);
        Assert.False(PlayerPrefs.HasKey("Level1_hp"));
        Assert.Equal("Done", Load<GDELevelDataData>("Level1").showName);
        // ResetAll clears every saved field of the record, so both light and sceneName return to
        // the file's values.
        scene.ResetAll();
        Assert.Equal(0.8f, scene.light);
        Assert.Equal("ingame", Load<GDESceneDataData>("Scene1").sceneName);
    }

    [Fact]
    public void SettingTheSameValue_SavesNothing_AndARecordMissingFromTheFile_ReadsSavedDataOnly()
    {
        Main.Sington();
        GDELevelDataData level = Load<GDELevelDataData>("Level1");
        // These values equal the file's, so no PlayerPrefs key is written.
        level.hp = 100;
        level.isunlcok = true;
        Assert.False(PlayerPrefs.HasKey("Level1_hp"));
        Assert.False(PlayerPrefs.HasKey("Level1_isunlcok"));

        PlayerPrefs.SetInt("Level9_hp", 7);
        GDELevelDataData missing = new GDELevelDataData();
        // With no dictionary, the record reads only saved data: hp gets the saved 7, and showName,
        // which has nothing saved, stays null.
        missing.LoadFromDict("Level9", null);
        Assert.Equal(7, missing.hp);
        Assert.Null(missing.showName);
    }
}
