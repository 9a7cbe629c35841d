using UnityEngine;

public class CameraSpcData : MonoBehaviour
{
    public string[] list;
    // Use this for initialization
    void Awake()
    {
        // Needs a CarParkGameRule in the scene when this object wakes.
        FindObjectOfType<CarParkGameRule>().cameraList = list;
    }
}
