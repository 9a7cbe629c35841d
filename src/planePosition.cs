/*
 * Every frame after a one-second delay, writes the Player-tagged object's position, scale and the
 * user car's name into this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class planePosition : MonoBehaviour 
{

	Text text; 
	private Transform playerTransform;
	public bool isFind;

	void Start () {
		text = GetComponent<Text>();
		// Until FindPlayer runs, isFind stays false, so Update skips the text.
		Invoke("FindPlayer",1);

	}
	void FindPlayer(){
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		isFind=true;
	}
	void Update () {

		if(isFind){
			text.text = "position x:" + playerTransform.position.x + "  y:" + playerTransform.position.y + "  z:"
				+ playerTransform.position.z +
				"\nScale x:" + playerTransform.localScale.x + " y:" + playerTransform.localScale.y + " z:" + playerTransform.localScale.z+
				"\n carname:"+CarParkGameRule.single.userCar.gameObject.name;

		}	
	}
}
