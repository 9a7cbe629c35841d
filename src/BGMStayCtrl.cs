/*
 * Starts the MusicName playlist 0.1 seconds after load unless it is already playing. It also shows
 * the ToNext tween once, when the FristTime preference is 1.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class BGMStayCtrl : MonoBehaviour {
    public string MusicName = "Cover";
    void Start () {
        Invoke("PlayBGM",0.1f);
        if (PlayerPrefs.GetInt("FristTime", 0) == 1)
        {
            UITween.ShowTween("ToNext");
            // Storing 2 keeps the tween from showing again on later loads.
            PlayerPrefs.SetInt("FristTime", 2);
        }
    }
	
    void PlayBGM()
    {
        if (MasterAudio.OnlyPlaylistController.PlaylistState != DarkTonic.MasterAudio.PlaylistController.PlaylistStates.Playing)
        {
            MasterAudio.StartPlaylist(MusicName);
        }
        if (MasterAudio.OnlyPlaylistController.PlaylistName != MusicName)
        {
            MasterAudio.StartPlaylist(MusicName);
    
        }
    }
}
