/*
 * Plays the "footSound" sound through MasterAudio, except when isAi is true, so those instances
 * stay silent.
 */
using UnityEngine;
using DarkTonic.MasterAudio;


public class DinosaurFootSound : MonoBehaviour
{
    public bool isAi;

    void Start()
    {
    }

    void Update()
    {
    }

    public void playFootSound() {
        if (!isAi)
        {
            MasterAudio.PlaySound("footSound");
        }
    }

}
