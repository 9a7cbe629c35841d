/*
 * Runs a fire-fighting mission for the helicopter. MissionStart registers the node as a main
 * target, shows the pad and scene objects, and caches the HelicopterCtrl. When the pad reports
 * success, Update locks the controls, switches the camera, levels the helicopter and tweens it
 * onto the best stop point, where the water turns on. The mission completes once the fire point
 * reports it is over. MissionComplete then restores the camera and controls and hides everything
 * again.
 */
using UnityEngine;
using DG.Tweening;

public class Task_PutOutFire : MissionNode {
	public ParkArea parkArea;

	public  GameObject[]  view;

	public  FirePoint firePoint;

	[Header("摄像机名字",order=1)]
	[Header("----------------------------------------------------------------------------------")]
	public  string  cameraName="Camera_Ladder";

	public  float  personPositionx;
	
	public  float  personPositiony;
	
	public  float  personPositionz;
	
	
	
	/// <summary>
	/// Guards the one-time landing steps in Update and is reset on each MissionStart.
	/// </summary>
	private  bool  doOnce=true;
	
	private  HelicopterCtrl  helicopterCtrl;







	/// <summary>
	/// Copies the fire point's world position into the three fields that GetExData registers.
	/// </summary>
	[ContextMenu("保存火点位置")]
	public void SavePosition(){
		
		personPositionx= firePoint.transform.position.x;
		
		personPositiony= firePoint.transform.position.y;
		
		personPositionz= firePoint.transform.position.z;

	}
	
	
	// Use this for initialization
	
	public override void MissionInit()
	{
		
		base.MissionInit();
		parkArea.gameObject.SetActive(false);
		for(int i=0;i<view.Length;i++)
		{
			if(view[i]!=null)view[i].SetActive(false);
		}

	}
	
	public override void MissionStart()
	{
		CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
		base.MissionStart();
		parkArea.gameObject.SetActive(true);
		doOnce=true;
		for(int i=0;i<view.Length;i++)
		{
			if(view[i]!=null)view[i].SetActive(true);
		}



		// This must be set before Update or the tween callback uses it to turn the water on or
		// off.
		helicopterCtrl=CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>();
		
		
		
	}
	
	/// <summary>
	/// Control is taken away and the timer is frozen while the helicopter is placed automatically.
	/// </summary>
	private void  ParkOK(GameObject obj)
	{
		CarParkGameRule.single.userCar.isCanUse=false;
        CarParkGameRule.single.decreaseTime = false;
        CarParkGameRule.single.ChangeCameraTo(cameraName,true);
		JustBody();
		ChangePosision();
	}
	
	public override void GetExData ()
	{
		base.GetExData ();

		this.RegisterValue(personPositionx,"personPositionx");
		this.RegisterValue(personPositiony,"personPositiony");
		this.RegisterValue(personPositionz,"personPositionz");

	}
	
	// Update is called once per frame
	void Update()
	{
		if(isActive && parkArea.succeed)
		{
			if(doOnce)
			{
				doOnce=false;
				ParkOK(parkArea.center.target.gameObject);
				parkArea.gameObject.SetActive(false);
			}
			// Until the fire is out, Update returns here every frame and the controls stay locked.
			if(firePoint.hasOver==false)return;
			helicopterCtrl.CloseWater();
			CarParkGameRule.single.userCar.isCanUse=true;
            CarParkGameRule.single.decreaseTime = true;
            MissionComplete();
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
		// Clearing the velocity stops leftover motion from carrying the helicopter while the tween
		// moves it.
		CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
	}
	
	public  void  ChangePosisionOver()
	{
		helicopterCtrl.OpenWater();
	}
	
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
