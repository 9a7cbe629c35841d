/*
 * When a collider tagged sound enters this trigger, calls its GameEnvironmentSound playSound, and
 * when it leaves, calls stopSound. The tagged object therefore needs that component.
 */
using UnityEngine;

public class SoundCameraTrigger : MonoBehaviour
{
    void Start()
    {

    }

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "sound")
        {
            collider.GetComponent<GameEnvironmentSound>().playSound();
        }
    }

    public void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "sound")
        {
            collider.GetComponent<GameEnvironmentSound>().stopSound();
        }
    }
}
