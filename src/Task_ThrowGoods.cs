/*
 * Runs a supply-drop mission for the helicopter. MissionInit picks random counts of goods and
 * waiting people, each from 1 to 4 because integer Random.Range excludes its upper bound, and
 * hides the pad, scene objects and get-in markers. MissionStart spawns the people and shows the
 * pad. Once the pad succeeds, the helicopter is locked, leveled and tweened to the stop point.
 * When the tween ends, goods drop one per second, control returns, and MissionComplete runs
 * goodNumber seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyEditor;
using DG.Tweening;
using System;

public class Task_ThrowGoods : MissionNode {

	public ParkArea parkArea;
	public  PeoplePositions	peoplePositions;
	public  GameObject[]  view;

	/// <summary>
	/// Holds the people spawned by CreatePeople and is cleared at the start of each spawn.
	/// </summary>
	public  List<DancePeople>  getInList=new List<DancePeople>();
	


	private  float  nextPeopleTime=1.5f;

	[Header("摄像机名字",order=1)]
	[Header("------------------------------------------------------------------------------------------------")]
	public  string  cameraName="Camera_Ladder";
	

	
	[Header("人数1~5")]
	[Range(1,5)]
	private  int waitPeopleCount=1;
	
	
	private  bool  doOnce=true;
	
	private  int  nowindex;
	
	private  PeoplePrefabLoader  peoplePrefabLoader;
	
	
	public GameObject[]  goodPrefab;

	/// <summary>
	/// Number of goods still to drop, which Throw counts down to zero.
	/// </summary>
	private  int 	goodNumber;



	private  CarParkGameRule  carParkGameRule;

	public override void MissionInit ()
	{
		base.MissionInit ();
		goodNumber = UnityEngine.Random.Range (1, 5);
		waitPeopleCount=UnityEngine.Random.Range(1,5);

		parkArea.gameObject.SetActive(false);

		for(int i=0;i<view.Length;i++)
		{
			if(view[i]!=null)view[i].SetActive(false);
		}
		for(int i=0;i<peoplePositions.emptyGetInPosition.Count;i++){

			peoplePositions.emptyGetInPosition[i].gameObject.SetActive(false);
		}

	}

	public override void MissionStart ()
	{
		CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
		// The loader has to be fetched here because CreatePeople below depends on it.
		peoplePrefabLoader=BusContainer.GetSington().peoplePrefabLoader.GetComponent<PeoplePrefabLoader>();
		
		base.MissionStart ();

		parkArea.gameObject.SetActive(true);
		doOnce=true;
		for(int i=0;i<view.Length;i++)
		{
			if(view[i]!=null)view[i].SetActive(true);
		}

		CreatePeople();



	}



	public  void  CreatePeople(){
		getInList.Clear ();
		for(int i=0;i<waitPeopleCount;i++){
			// Each person is a random prefab, placed at a random get-in marker and turned to face
			// the same way as it.
			GameObject go = GameObject.Instantiate (peoplePrefabLoader.RandomDancePeoplePrefab().gameObject);

			Transform trans =	peoplePositions.RandomGetInPosition();

			go.transform.position = trans.position;
			go.transform.rotation = trans.rotation;

			getInList.Add (go.GetComponent<DancePeople>());

		}
	}



	private  void  ParkOK(GameObject obj)
	{
		CarParkGameRule.single.userCar.isCanUse=false;
        CarParkGameRule.single.decreaseTime = false;
        CarParkGameRule.single.ChangeCameraTo(cameraName,true);


		for(int i=0;i<getInList.Count;i++){

			getInList[i].GetComponent<LookAtCamera>().enabled=false;
		}
		ChangePosision();
		JustBody();
	}

	public override void GetExData ()
	{
		base.GetExData ();

		this.RegisterValue(waitPeopleCount,"waitPeopleCount");
		this.RegisterValue(goodNumber,"goodNumber");


	}

	// Update is called once per frame
	void Update () {

		// Landing is handled once per start; after that, completion comes from the Invoke timer,
		// not from Update.
		if(isActive && parkArea.succeed && doOnce)
		{
			doOnce=false;
			ParkOK(parkArea.center.target.gameObject);
			parkArea.gameObject.SetActive(false);
		}

	}

	public  void JustBody()
	{
		CarParkGameRule.single.userCar.gameObject.GetComponent<Helicopter>().body.transform.localEulerAngles=new Vector3(0,0,0);
		CarParkGameRule.single.userCar.gameObject.GetComponent<Helicopter>().body.transform.localPosition=new Vector3(0,0,0);
		CarParkGameRule.single.userCar.gameObject.transform.localEulerAngles=new Vector3(0,0,0);
	}
	
	
	public  void  ChangePosision()
	{


		CarParkGameRule.single.userCar.gameObject.transform.DOLocalMove(parkArea.bestStopPosition.position,1).OnComplete(ChangePosisionOver);
		CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
	
	}
	
	public  void  ChangePosisionOver()
	{
		// Throw runs while the player already has control back. MissionComplete is scheduled by
		// name through Invoke, so renaming that method would stop the mission from completing.
		StartCoroutine (Throw ());
		CarParkGameRule.single.userCar.isCanUse=true;
        CarParkGameRule.single.decreaseTime = true;
        // The completion delay uses goodNumber seconds, and Throw drops goodNumber items one second
        // apart. With goodNumber 3 the mission completes at 3s, one second after the third item.
        Invoke ("MissionComplete", goodNumber*1.0f);
		
	}

	IEnumerator

	Throw()
	{
		// Drops go on until the count reaches zero, and each one spawns at the helicopter's current
		// position.
		while (goodNumber > 0) {
			// Any prefab in goodPrefab can be chosen, since the integer upper bound is exclusive.
			GameObject good = GameObject.Instantiate(goodPrefab[UnityEngine.Random.Range (0,goodPrefab.Length)]);
			good.transform.position = CarParkGameRule.single.userCar.gameObject.transform.position;
			yield return  new WaitForSeconds(1);
			goodNumber--;
		}
		yield return  null;
	}

	/// <summary>
	/// Removes the target marker, restores the camera and controls, and hides the pad and scene
	/// objects before the base completion runs.
	/// </summary>
	public override void MissionComplete ()
	{
		CarParkGameRule.single.ingameMission.mainTarget.Remove(transform);
		CarParkGameRule.single.ChangeCameraBack();
		CarParkGameRule.single.userCar.isCanUse=true;
		parkArea.gameObject.SetActive(false);
		for(int i=0;i<view.Length;i++)
		{
			if(view[i]!=null)view[i].SetActive(false);
		}
		base.MissionComplete ();
	}






}
