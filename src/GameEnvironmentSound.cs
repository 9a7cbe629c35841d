/*
 * Plays ambient clips on this object's AudioSource. With exactly one clip it loops that clip.
 * Otherwise play runs every 4 s after a 0.1 s delay, starting a random clip only when nothing is
 * playing. stopSound undoes whichever mode playSound chose.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameEnvironmentSound : MonoBehaviour
{

    public List<AudioClip> sounds;
    public AudioSource audio;

    void Start()
    {
        audio = GetComponent<AudioSource>();
    }


    public void playSound()
    {
        if (sounds.Count == 1)
        {
            audio.loop = true;
            audio.clip = sounds[0];
            audio.Play();
        }
        else
        {
            InvokeRepeating("play", 0.1f, 4f);
        }
    }


    public void play()
    {
        if (audio.isPlaying == false)
        {
            // Integer Random.Range excludes its upper bound, so num falls between 0 and Count - 1.
            int num = Random.Range(0, sounds.Count);
            audio.clip = sounds[num];
            audio.Play();
        }

    }


    public void stopSound()
    {
        if (sounds.Count == 1)
        {
            audio.Stop();
        }
        else
        {
            CancelInvoke("play");
            audio.Stop();
        }
    }
}
