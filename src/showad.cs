using UnityEngine;

public class showad : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Runs once at scene start; this only loads an interstitial and never shows it.
		AdmobAd.Instance().Init("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
		AdmobAd.Instance().LoadInterstitialAd();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
