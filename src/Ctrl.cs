using UnityEngine;

public class Ctrl : MonoBehaviour {
    public Vector3 speed;
    public Vector3 target;
    // Use this for initialization
    void Start () {
        // Needs a Rigidbody; sets a one-time push of 10 along world x.
        GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
    }
	
	// Update is called once per frame
	void Update () {

    }
}
