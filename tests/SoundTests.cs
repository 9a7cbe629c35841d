/*
 * Exercises the game's sound components in the EngineTest harness. Each fact builds its
 * GameObjects by hand, steps the harness Engine with Run or Frame, and then checks AudioSource
 * state. The helpers make short clips and attach a sound component together with its clip list.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class SoundTests : EngineTest
{
    /// <summary>
    /// 44100 samples at 44100 Hz on one channel make each clip exactly one second long; the last
    /// argument leaves it unstreamed.
    /// </summary>
    static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    /// <summary>
    /// The AudioSource is added before T, so it already exists when T is added. The clips reach T's
    /// public instance field named "sounds" by reflection. If T lacks that field, GetField returns
    /// null and the call fails.
    /// </summary>
    static T With<T>(GameObject go, params AudioClip[] sounds) where T : Component
    {
        go.AddComponent<AudioSource>();
        T sound = go.AddComponent<T>();
        typeof(T).GetField("sounds").SetValue(sound, new List<AudioClip>(sounds));
        return sound;
    }

    [Fact]
    public void CarEngine_CrossfadesWithSpeed_AndFallsSilentWhenPausedOrMuted()
    {
        // With gravity off the body does not fall, so only the velocity set below moves it.
        GameObject car = new GameObject("car", typeof(Rigidbody), typeof(VehicleController));
        Rigidbody body = car.GetComponent<Rigidbody>();
        body.useGravity = false;
        car.GetComponent<VehicleController>().rigibody = body;
        AudioCtrl ctrl = car.AddComponent<AudioCtrl>();
        ctrl.lowClip = Clip("idle");
        ctrl.hightClip = Clip("run");
        car.AddComponent<CarAudioDeal>();
        // The car is expected to carry two playing sources by now. At rest the first is at full
        // volume and the second is silent.
        Engine.Run(1.2f);
        AudioSource[] sources = car.GetComponents<AudioSource>();
        Assert.True(sources[0].isPlaying && sources[1].isPlaying);
        Assert.Equal(new[] { 1f, 0f }, new[] { sources[0].volume, sources[1].volume });

        // At a speed of 4 with forward input, the expected volumes are 1/3 and 2/3, which still
        // sum to 1. The expected second pitch is 0.4. Checks use three decimals.
        Engine.SetAxis("Vertical", 1);
        body.velocity = new Vector3(0, 0, 4);
        Engine.Run(2);
        Assert.Equal(1 / 3f, sources[0].volume, 3);
        Assert.Equal(2 / 3f, sources[1].volume, 3);
        Assert.Equal(0.4f, sources[1].pitch, 3);

        // A timeScale of 0 should silence both sources and disable the first within one frame.
        // timeScale is set back to 1 so the later frames run. A MixerVolume of 0 disables it
        // again.
        Time.timeScale = 0;
        Engine.Frame(0.02f);
        Assert.Equal(new[] { 0f, 0f }, new[] { sources[0].volume, sources[1].volume });
        Assert.False(sources[0].enabled);
        Time.timeScale = 1;
        Engine.Frame(0.02f);
        Assert.True(sources[0].enabled);
        PersistentAudioSettings.MixerVolume = 0;
        Engine.Frame(0.02f);
        Assert.False(sources[0].enabled);
    }

    [Fact]
    public void CameraEnteringASoundArea_LoopsItsOneClip_OrPlaysItsClipsInTurn_UntilItLeaves()
    {
        // The camera has a kinematic trigger box with a Rigidbody, so trigger contacts with the
        // "sound"-tagged area boxes are reported. It starts at z = -10, clear of both areas.
        GameObject camera = new GameObject("camera", typeof(BoxCollider), typeof(Rigidbody), typeof(SoundCameraTrigger));
        camera.GetComponent<BoxCollider>().isTrigger = true;
        camera.GetComponent<Rigidbody>().isKinematic = true;
        camera.transform.position = new Vector3(0, 0, -10);
        GameObject river = new GameObject("river", typeof(BoxCollider)) { tag = "sound" };
        river.transform.position = new Vector3(-5, 0, 0);
        AudioSource riverSource = With<GameEnvironmentSound>(river, Clip("water")).GetComponent<AudioSource>();
        GameObject birds = new GameObject("birds", typeof(BoxCollider)) { tag = "sound" };
        birds.transform.position = new Vector3(5, 0, 0);
        AudioClip[] songs = { Clip("a"), Clip("b") };
        AudioSource birdSource = With<GameEnvironmentSound>(birds, songs).GetComponent<AudioSource>();

        camera.transform.position = new Vector3(-5, 0, 0);
        Engine.Run(10);
        Assert.True(riverSource.isPlaying && riverSource.loop);
        camera.transform.position = new Vector3(0, 0, -10);
        Engine.Frame(0.02f);
        Assert.False(riverSource.isPlaying);

        // With two clips, one from the list plays without looping. Each clip lasts one second, so
        // by 1.2 s it has ended. A later one starts within the next three seconds.
        camera.transform.position = new Vector3(5, 0, 0);
        Engine.Run(0.2f);
        Assert.True(birdSource.isPlaying && !birdSource.loop);
        Assert.Contains(birdSource.clip, songs);
        Engine.Run(1);
        Assert.False(birdSource.isPlaying);
        Engine.Run(3);
        Assert.True(birdSource.isPlaying);
        camera.transform.position = new Vector3(0, 0, -10);
        Engine.Run(10);
        Assert.False(birdSource.isPlaying);
    }

    [Fact]
    public void SoundGroupsAndMusic_PlayThroughMasterAudio()
    {
        // The group sources are children named footSound and roar under the MasterAudio object.
        // The playlist is expected to change to "Rescue" after more than one 0.02 s frame but
        // within 0.17 s. FristTime should then go from 1 to 2.
        GameObject master = new GameObject("MasterAudio", typeof(MasterAudio));
        AudioSource foot = new GameObject("footSound", typeof(AudioSource)).GetComponent<AudioSource>();
        AudioSource roar = new GameObject("roar", typeof(AudioSource)).GetComponent<AudioSource>();
        foot.clip = roar.clip = Clip("group");
        foot.transform.parent = roar.transform.parent = master.transform;
        PlayerPrefs.SetInt("FristTime", 1);
        new GameObject("bgm", typeof(BGMStayCtrl)).GetComponent<BGMStayCtrl>().MusicName = "Rescue";
        GameObject creature = new GameObject("creature", typeof(DinosaurFootSound), typeof(MasterAudioPlaySound));
        quetzalcoatlusSound flyer = With<quetzalcoatlusSound>(new GameObject("flyer"), Clip("cry"), Clip("call"));
        flyer.audio = flyer.GetComponent<AudioSource>();
        Engine.Frame(0.02f);
        Assert.NotEqual("Rescue", MasterAudio.OnlyPlaylistController.PlaylistName);
        Engine.Run(0.15f);
        Assert.Equal("Rescue", MasterAudio.OnlyPlaylistController.PlaylistName);
        Assert.Equal(PlaylistController.PlaylistStates.Playing, MasterAudio.OnlyPlaylistController.PlaylistState);
        Assert.Equal(2, PlayerPrefs.GetInt("FristTime", 0));

        // With isAi set no footstep plays; only the non-AI call starts the footSound group.
        // flyer.play is expected to pick its first clip, "cry".
        creature.GetComponent<DinosaurFootSound>().isAi = true;
        creature.GetComponent<DinosaurFootSound>().playFootSound();
        Assert.False(foot.isPlaying);
        creature.GetComponent<DinosaurFootSound>().isAi = false;
        creature.GetComponent<DinosaurFootSound>().playFootSound();
        Assert.True(foot.isPlaying);
        creature.GetComponent<MasterAudioPlaySound>().audioGroupName = "roar";
        creature.GetComponent<MasterAudioPlaySound>().PlaySound();
        Assert.True(roar.isPlaying);
        flyer.play();
        Assert.True(flyer.audio.isPlaying);
        Assert.Equal("cry", flyer.audio.clip.name);
    }

    [Fact]
    public void AddSoundHandler_MakesANamedHandlerOnTheManager()
    {
        // SendMessage calls AddSoundHandler by name. The new first child takes newSoundName as its
        // name and its ID. It sits at the manager's origin even though the manager is at (1, 2,
        // 3).
        SoundManager manager = new GameObject("sounds", typeof(SoundManager)).GetComponent<SoundManager>();
        manager.transform.position = new Vector3(1, 2, 3);
        manager.newSoundName = "river";

        manager.SendMessage("AddSoundHandler");

        Transform handler = manager.transform.GetChild(0);
        Assert.Equal("river", handler.name);
        Assert.Equal("river", handler.GetComponent<SoundHandler>().ID);
        Assert.Equal(Vector3.zero, handler.localPosition);
    }
}
