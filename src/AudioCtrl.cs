/*
 * Crossfades two looping sounds on a vehicle: lowClip as the engine loop and hightClip as a
 * driving loop whose pitch follows speed. Start adds and starts both AudioSources and fetches the
 * VehicleController. Update reads that controller's throttle axis and rigid body to blend the two.
 */
using UnityEngine;

public class AudioCtrl : MonoBehaviour {
    public AudioClip lowClip;
    public AudioClip hightClip;
    public float motoPitch = 0.6f;
    AudioSource motoSound;
    AudioSource runSound;
    VehicleController car;
    public float maxPitch = 0.6f;
    float pitch;
    private void Start()
    {
        motoSound = gameObject.AddComponent<AudioSource>();
        runSound = gameObject.AddComponent<AudioSource>();
        motoSound.clip = lowClip;
        runSound.clip = hightClip;
        runSound.spatialBlend = 0.5f;
        motoSound.spatialBlend = 0.5f;
        motoSound.loop = true;
        runSound.loop = true;

        motoSound.Play();
        runSound.Play();
        motoSound.pitch = motoPitch;
        car = GetComponent<VehicleController>();
    }
    private void Update()
    {
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis(car.ThrottleAxisName) != 0)
        {
            pitch = Mathf.MoveTowards(pitch, maxPitch, Time.deltaTime);
            // Pitch comes from speed. At 3 m/s it is 0.3, and it caps at the default maxPitch of
            // 0.6 from 6 m/s. Running volume moves toward pitch/maxPitch and engine volume toward
            // the remainder. Each moves by at most Time.deltaTime per frame, so a full crossfade
            // takes at least a second.
            pitch = Mathf.Clamp(car.rigibody.velocity.magnitude*0.1f, 0, maxPitch);
            runSound.volume = Mathf.MoveTowards(runSound.volume, pitch/maxPitch, Time.deltaTime);

            motoSound.volume = Mathf.MoveTowards(motoSound.volume, 1-pitch/maxPitch, Time.deltaTime);
        }
        else {
            // With no throttle, the engine loop returns to full volume, the running loop fades out
            // and its pitch falls by one unit per second.
            motoSound.volume = Mathf.MoveTowards(motoSound.volume, 1, Time.deltaTime);
            runSound.volume = Mathf.MoveTowards(runSound.volume, 0, Time.deltaTime); 
             pitch = Mathf.MoveTowards(pitch, 0, Time.deltaTime);
        }
        runSound.pitch = pitch;
      
        // While TimeManager.scale is 0, both sources are forced silent after blending. On resume
        // the volumes ramp up again from 0.
        if (TimeManager.scale == 0) {
            runSound.volume = 0;
            motoSound.volume = 0;
        }
    }
}
