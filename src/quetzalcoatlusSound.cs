/*
 * play assigns the first clip in sounds to audio and plays it.
 */
using UnityEngine;
using System.Collections.Generic;


public class quetzalcoatlusSound : MonoBehaviour
{
    public List<AudioClip> sounds;
    public AudioSource audio;
    void Start()
    {

    }



    public void play()
    {
        audio.clip = sounds[0];
        audio.Play();
    }
}
