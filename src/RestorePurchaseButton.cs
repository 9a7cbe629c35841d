/*
 * When the pointer is released, asks the purchase SDK to restore transactions; Start hides the
 * button whenever hideButtonOnAndroid is true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RestorePurchaseButton : MonoBehaviour , IPointerUpHandler {


	public bool hideButtonOnAndroid = true;

	public void Start()
	{
		if (hideButtonOnAndroid) 
		{
			gameObject.SetActive (false);
		}
	}
	public void OnPointerUp( PointerEventData eventData )
	{
		ZallalinSDK.Instance( ).RestoreTransactions( );
	}
}
