using UnityEngine;

/// <summary>
/// The mode the level is played in. In free mode the aircraft flies on fuel.
/// </summary>
public class ModeInfo : MonoBehaviour
{
    private static ModeInfo single;

    public bool freeMode;

    public static ModeInfo GetSington()
    {
        if (single == null)
        {
            single = FindObjectOfType<ModeInfo>();
        }
        return single;
    }

    public bool IsInFreeMode()
    {
        return freeMode;
    }
}
