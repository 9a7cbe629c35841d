/*
 * Each frame, disables the attached AudioSource while TimeManager.scale or the MasterAudio mixer
 * volume is zero, and enables it otherwise.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class CarAudioDeal : MonoBehaviour {

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (TimeManager.scale == 0)
        {
            GetComponent<AudioSource>().enabled = false;
        }
        else
        {
            if (PersistentAudioSettings.MixerVolume == 0)
            {
                GetComponent<AudioSource>().enabled = false;
            }
            else
            {

                GetComponent<AudioSource>().enabled = true;
            }
        }
	}
}
