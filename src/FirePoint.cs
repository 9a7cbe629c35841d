/*
 * Keeps a fire burning until it has been under Water-tagged triggers for needTime seconds in
 * total. Once reached, it stops every particle system on it and its children and does nothing
 * more.
 */
using UnityEngine;

/// <summary>
/// A fire that goes out once water has played on it for needTime seconds.
/// </summary>
public class FirePoint : MonoBehaviour
{
    public float needTime = 3f;

    public bool hasOver;

    private bool inWater;

    /// <summary>
    /// Never reset, so soakings add up. For example, 2 s and later 1.5 s puts the fire out during
    /// the second soaking.
    /// </summary>
    private float waterTime;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Water")
        {
            inWater = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Water")
        {
            inWater = false;
        }
    }

    void Update()
    {
        // Once hasOver is set, the fire stays out for good.
        if (hasOver || !inWater)
        {
            return;
        }
        waterTime += Time.deltaTime;
        if (waterTime >= needTime)
        {
            hasOver = true;
            ParticleSystem[] fires = GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < fires.Length; i++)
            {
                fires[i].Stop();
            }
        }
    }
}
