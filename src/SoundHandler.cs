using UnityEngine;

/// <summary>
/// A named sound point that SoundManager adds under itself.
/// </summary>
public class SoundHandler : MonoBehaviour
{
    public string ID = string.Empty;
}
