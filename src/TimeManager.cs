using UnityEngine;

/// <summary>
/// The game's clock rate: 0 stops game time, 1 runs it.
/// </summary>
public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
