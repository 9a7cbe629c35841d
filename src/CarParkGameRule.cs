using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's rules: the player's aircraft, the task cameras, the level time and the run's
/// result. The run is won on the "MissionComplete" notification and lost on CarDead.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public enum RunState { Playing, Won, Lost }

    public static CarParkGameRule single;

    public Helicopter userCar;

    public IngameMission ingameMission;

    // The player's own camera, shown while no task camera is.
    public GameObject playerCamera;

    // Names of the level's task cameras, set by the level's CameraSpcData.
    public string[] cameraList;

    public string landCamera;

    // While true the level's time runs down; at zero the run is lost.
    public bool decreaseTime = true;

    public float leftTime = 180f;

    public RunState runState;

    private List<GameObject> cameras = new List<GameObject>();

    void Awake()
    {
        single = this;
    }

    void Start()
    {
        // The task cameras are found by name while still active, then hidden.
        if (cameraList != null)
        {
            for (int i = 0; i < cameraList.Length; i++)
            {
                AddCamera(cameraList[i]);
            }
        }
        AddCamera(landCamera);
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        userCar.OnHit += CarDead;
        userCar.isCanUse = true;
    }

    void AddCamera(string cameraName)
    {
        GameObject cam = string.IsNullOrEmpty(cameraName) ? null : GameObject.Find(cameraName);
        if (cam != null && !cameras.Contains(cam))
        {
            cam.SetActive(false);
            cameras.Add(cam);
        }
    }

    void Update()
    {
        if (decreaseTime && runState == RunState.Playing)
        {
            leftTime -= Time.deltaTime;
            if (leftTime <= 0)
            {
                leftTime = 0;
                CarDead();
            }
        }
    }

    /// <summary>
    /// With fade, the switch comes at the dark point of the level's BlackCanvas fade.
    /// </summary>
    public void ChangeCameraTo(string cameraName, bool fade)
    {
        if (fade && BlackCanvas.single != null)
        {
            BlackCanvas.single.clearActions();
            BlackCanvas.single.startaction1 = delegate { ShowCamera(cameraName); };
            BlackCanvas.single.startBlack();
        }
        else
        {
            ShowCamera(cameraName);
        }
    }

    public void ChangeCameraBack()
    {
        ShowCamera(null);
    }

    // A name that is no task camera shows the player's camera.
    void ShowCamera(string cameraName)
    {
        bool shown = false;
        for (int i = 0; i < cameras.Count; i++)
        {
            cameras[i].SetActive(cameras[i].name == cameraName);
            shown |= cameras[i].name == cameraName;
        }
        playerCamera.SetActive(!shown);
    }

    void MissionComplete()
    {
        EndRun(RunState.Won);
    }

    public void CarDead()
    {
        EndRun(RunState.Lost);
    }

    void EndRun(RunState state)
    {
        if (runState != RunState.Playing)
        {
            return;
        }
        runState = state;
        decreaseTime = false;
        userCar.isCanUse = false;
    }
}
