// Stands in for Master Audio (DarkTonic.MasterAudio): sound groups are children of the scene's
// MasterAudio object holding an AudioSource; playlists keep their name, state and volume only.
using DG.Tweening;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        static MasterAudio instance;
        static Tween fade;

        static MasterAudio()
        {
            Engine.Resetting += () =>
            {
                PlaylistMasterVolume = 1f;
                OnlyPlaylistController = new PlaylistController();
            };
        }

        // The volume of the playlists, faded by FadeAllPlaylistsToVolume.
        public static float PlaylistMasterVolume { get; set; } = 1f;

        public static PlaylistController OnlyPlaylistController { get; private set; } = new PlaylistController();

        public static void PlaySound(string sType)
        {
            if (instance == null)
                instance = FindObjectOfType<MasterAudio>();
            Transform group = instance == null ? null : instance.transform.Find(sType);
            // The first AudioSource under the group plays each time, unlike Master Audio, which
            // picks one of the group's variations (at random by default).
            AudioSource source = group == null ? null : group.GetComponentInChildren<AudioSource>();
            if (source == null)
            {
                Debug.LogWarning("MasterAudio: no sound group '" + sType + "'");
                return;
            }
            source.Play();
        }

        public static void FadeAllPlaylistsToVolume(float targetVolume, float fadeTime)
        {
            if (fade != null)
                fade.killed = true;
            fade = new Tween(null, fadeTime, () =>
            {
                float from = PlaylistMasterVolume;
                return p => PlaylistMasterVolume = Tween.Lerp(from, targetVolume, p);
            }).SetEase(Ease.Linear);
        }

        public static void StartPlaylist(string playlistName)
        {
            OnlyPlaylistController.PlaylistName = playlistName;
            OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
        }
    }

    public class PlaylistController
    {
        public enum PlaylistStates { Stopped, Playing }

        public string PlaylistName { get; internal set; }

        public PlaylistStates PlaylistState { get; internal set; }
    }

    // The mixer volume the player chose, kept in PlayerPrefs; null until one is set.
    public static class PersistentAudioSettings
    {
        const string MixerVolumeKey = "MA_MixerVolume";

        public static float? MixerVolume
        {
            get { return PlayerPrefs.HasKey(MixerVolumeKey) ? PlayerPrefs.GetFloat(MixerVolumeKey) : (float?)null; }
            set { PlayerPrefs.SetFloat(MixerVolumeKey, value.Value); }
        }
    }
}
