/*
 * Shows a ground-contact particle effect under a helicopter while its power is above 0.1. Each
 * frame a ray is cast from the ray transform against groundLayer. On a hit the effect moves to a
 * point below the ray and its systems play; on a miss they stop. The ray length adapts a step per
 * frame, so the effect follows the ground as altitude changes.
 */
using UnityEngine;

public class ReachLand : MonoBehaviour
{
    public Transform ray;
    public LayerMask groundLayer;
    public ParticleSystem particleSystem;
    public ParticleSystem[] allParticleSystem;
    public Vector3 particalpPosition;
    public Helicopter helicopter;

    public float rayDistance = 0.5f;
    private bool doStop = true;

    public void Start()
    {
        // The result includes the root system itself; stopping all keeps the effect off until the
        // first hit.
        allParticleSystem = particleSystem.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < allParticleSystem.Length; i++)
        {
            allParticleSystem[i].Stop();
        }
        // Replaces any assigned value with the component on this object, which Update reads every
        // frame.
        helicopter = transform.GetComponent<Helicopter>();
    }
    private void Update()
    {
        if (helicopter.powerValue > 0.1f)
        {
            Check();
            doStop = true;
        }
        else
        {
            // doStop is re-armed on every powered frame, so the stop runs once per drop in power.
            if (doStop == true)
            {
                particleSystem.Stop();
                doStop = false;
            }
        }
    }

    private bool DetectBarrier()
    {
        if (Physics.Raycast(ray.position, ray.forward, rayDistance, groundLayer))
        {
            // For example, ray y 10 and rayDistance 3 place the effect at y 8, before the distance
            // shrinks.
            particalpPosition = new Vector3(ray.transform.position.x, (ray.transform.position.y - rayDistance) + 1, ray.transform.position.z);
            if (rayDistance > 0)
            {
                // Shrinking on each hit and growing on each miss keeps the length near the ground
                // distance.
                rayDistance -= 0.1f;
            }
            return true;
        }
        // Growth stops once the length passes 8, limiting how far up the effect can reach.
        if (rayDistance <= 8)
        {
            rayDistance += 0.1f;
        }
        return false;
    }

    private void Check()
    {
        if (DetectBarrier())
        {
            particleSystem.transform.position = particalpPosition;
            for (int i = 0; i < allParticleSystem.Length; i++)
            {
                allParticleSystem[i].Play();
            }
        }
        else
        {
            for (int i = 0; i < allParticleSystem.Length; i++)
            {
                allParticleSystem[i].Stop();
            }
        }
    }
}
