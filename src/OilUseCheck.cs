/*
 * Each frame in free mode, turns oil draining on while any of four input axes is non-zero, then
 * lets the player's helicopter be used only while oil stays above zero.
 */
using UnityEngine;

public class OilUseCheck : MonoBehaviour {

	void Start () {
		
	}

	public string oilAxis = "Vertical";

	public string oilAxis02 = "Horizontal";

	public string oilAxis03 = "LeftHorizontal";

	public string oilAxis04 = "LeftVertical";

	// Update is called once per frame
	void Update()
	{
        if (ModeInfo.GetSington().IsInFreeMode()) {
            CheckUse();
        }
	}
        
	public void CheckUse()
	{
            
		// The drain stops only when all four axes read exactly zero.
		if(CnControls.CnInputManager.GetAxis(oilAxis) != 0 || CnControls.CnInputManager.GetAxis(oilAxis02) != 0 || CnControls.CnInputManager.GetAxis(oilAxis03) != 0 || CnControls.CnInputManager.GetAxis(oilAxis04) != 0)
		{
			OilAdder.GetSington().decreaseOil=true;
		}
		else{
			OilAdder.GetSington().decreaseOil=false;
		}
		if(OilAdder.GetSington().OilPesent() > 0)
		{
			// The Player-tagged object is looked up on every call and needs a Helicopter
			// component.
			GameObject.FindGameObjectWithTag("Player").GetComponent<Helicopter>().isCanUse=true;
		}
		else{
			GameObject.FindGameObjectWithTag("Player").GetComponent<Helicopter>().isCanUse=false;
		}

	}
}
