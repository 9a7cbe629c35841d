/*
 * Switches a garage button between its active and inactive look by swapping the sprites on two
 * Images, with SetActive and SetNoActive each setting background and text together.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageButtonStateCtrl : MonoBehaviour
{
	public  UnityEngine.Sprite  activeBg;
	public  UnityEngine.Sprite  activetext;
	public UnityEngine.Sprite noActiveBg;
	public UnityEngine.Sprite noActivetext;

	public Image bg;
	public Image text;

	// Use this for initialization
	void Start () {
	
	}
	
	public  void  SetActive(){
		bg.sprite=activeBg;
		text.sprite=activetext;
	}

	public void SetNoActive(){
		bg.sprite=noActiveBg;
		text.sprite=noActivetext;
	}
}
