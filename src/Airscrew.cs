/*
 * Spins a rotor from its helicopter's power and swaps the solid blade for a blur shadow when the
 * spin is fast. Start finds a Helicopter on the root object, and without one Update does nothing.
 * Each frame Update sets the spin rate, rotates about local z, then calls change.
 */
using UnityEngine;

public class Airscrew : MonoBehaviour {
    float oldmaxSpeed;
    public float maxSpeed = 1000f;
    public float changeSpeed = 500f;
    private Helicopter helicopter;
    public float nowSpeed=0;
    public GameObject wingObj;
    public GameObject wingShadow; 
	// Use this for initialization
	void Start () {
        oldmaxSpeed = maxSpeed;
        if (transform.root.GetComponent<Helicopter>() != null)
        {
            helicopter = transform.root.GetComponent<Helicopter>();
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (helicopter == null) {
            return;
        }
        // Power is scaled by 1.1 and clamped to 0..1, so the rotor reaches maxSpeed at about 0.91
        // power. For example, power 0.5 gives 0.55 × 1000 = 550 degrees per second, above the
        // default changeSpeed of 500.
        nowSpeed =  Mathf.Clamp( helicopter.powerValue*1.1f, 0, 1) * maxSpeed;  
        transform.Rotate(0, 0, nowSpeed * Time.deltaTime);
        change();
    }


    public void change() {
        // The checks against activeSelf mean SetActive is called only when visibility actually
        // flips, and a missing object is skipped.
        if (nowSpeed > changeSpeed)
        {
            if (wingObj && wingObj.activeSelf)
            {
                wingObj.SetActive(false);
            }
            if (wingShadow && !wingShadow.activeSelf)
            {
                wingShadow.SetActive(true);
            }
        }
        else
        {
            if (wingObj && !wingObj.activeSelf)
            {
                wingObj.SetActive(true);
            }

            if (wingShadow && wingShadow.activeSelf)
            {
                wingShadow.SetActive(false);
            }
        }
    }

}
