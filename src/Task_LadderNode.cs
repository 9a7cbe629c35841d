/*
 * A mission node where the player's helicopter parks in a marked area and waiting passengers board
 * it. MissionStart registers the node as a main target, shows the park area and views, and spawns
 * waitPeopleCount passengers at random boarding spots. Update polls parkArea.succeed, and the
 * first success calls ParkOK. ParkOK locks the vehicle, pauses the timer and switches camera. It
 * then either flies to bestStopPosition and lowers the ladder, or marks the area as needing a
 * landing. Passengers then walk the parked target's route one after another. Once no passenger
 * object is active, Update raises the ladder or makes the helicopter fly, restores control and
 * completes.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Task_LadderNode : MissionNode
{
	/// <summary>
	/// Seconds between one passenger starting to walk and the next one being sent.
	/// </summary>
	private float nextPeopleTime = 1.5f;

	[Header("摄像机名字")]
	public string cameraName = "Camera_Ladder";

	public bool needLand;

	public ParkArea parkArea;

	public PeoplePositions peoplePositions;

	public GameObject[] view;

	private BusRoadInfo info;

	/// <summary>
	/// Index into getInList of the passenger currently walking; NextPeople advances it and
	/// MissionStart resets it.
	/// </summary>
	private int nowindex;

	private PeoplePrefabLoader peoplePrefabLoader;

	[Header("------------------------------------------------------------------------------------------------------------------------------------------")]
	private int waitPeopleCount = 1;

	/// <summary>
	/// Filled by CreatePeople, walked in order by ParkOK and NextPeople, and scanned by Update to
	/// decide completion.
	/// </summary>
	public List<DancePeople> getInList = new List<DancePeople>();

	/// <summary>
	/// ParkOK must run once per mission start, but Update keeps polling parkArea.succeed every
	/// frame, so this flag gates it.
	/// </summary>
	private bool doOnce = true;

	public override void MissionInit()
	{
		base.MissionInit();
		this.parkArea.gameObject.SetActive(false);
		for (int i = 0; i < this.view.Length; i++)
		{
			if (this.view[i] != null)
			{
				this.view[i].SetActive(false);
			}
		}
		for (int j = 0; j < this.peoplePositions.emptyGetInPosition.Count; j++)
		{
			this.peoplePositions.emptyGetInPosition[j].gameObject.SetActive(false);
		}
	}

	public override void MissionStart()
	{
		CarParkGameRule.single.ingameMission.mainTarget.Add(base.transform);
		// Fetched before CreatePeople runs at the end of this method, because CreatePeople needs
		// it.
		this.peoplePrefabLoader = BusContainer.GetSington().peoplePrefabLoader.GetComponent<PeoplePrefabLoader>();
		base.MissionStart();
		this.parkArea.gameObject.SetActive(true);
		for (int i = 0; i < this.view.Length; i++)
		{
			if (this.view[i] != null)
			{
				this.view[i].SetActive(true);
			}
		}
		// A repeated start parks and boards its new passengers from the first one again.
		this.doOnce = true;
		this.nowindex = 0;
		this.CreatePeople();
	}

	private void ParkOK(GameObject obj)
	{
		CarParkGameRule.single.userCar.isCanUse = false;
		CarParkGameRule.single.decreaseTime = false;
		CarParkGameRule.single.ChangeCameraTo(this.cameraName, true);
		for (int i = 0; i < this.getInList.Count; i++)
		{
			this.getInList[i].GetComponent<LookAtCamera>().enabled = false;
		}
		// Without landing, the helicopter moves to bestStopPosition over 1 s and only then shows
		// and lowers the ladder. With landing, the park area is just flagged as needing a landed
		// vehicle.
		if (!this.needLand)
		{
			CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().SetToPosition(this.parkArea.bestStopPosition, 1f, delegate
			{
				CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().ladder.gameObject.SetActive(true);
				CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().ladder.PlayDown();
			});
			this.parkArea.needLanded = false;
		}
		else
		{
			this.parkArea.needLanded = true;
		}
		// The first passenger starts after 0.5 s in the ladder case and 1 s in the landing case.
		float time = 0.5f;
		if (this.needLand)
		{
			time = 1f;
		}
		// The true argument makes the delay ignore Time.timeScale.
		DOVirtual.DelayedCall(time, delegate
		{
			// The route comes from the object the park area reports as its center target, and
			// every passenger walks the same list.
			this.info = obj.GetComponent<BusRoadInfo>();
			this.getInList[this.nowindex].WalkToTarget(this.info.list);
			base.Invoke("NextPeople", this.nextPeopleTime);
		}, true);
	}

	private void NextPeople()
	{
		// Each passenger is added to inbusPersons when the next is sent. With one passenger: index
		// 0 is added, nowindex becomes 1, 1 < 1 fails and the chain stops.
		BusContainer.GetSington().inbusPersons.Add(this.getInList[this.nowindex]);
		this.nowindex++;
		if (this.nowindex < this.getInList.Count)
		{
			this.getInList[this.nowindex].WalkToTarget(this.info.list);
			base.Invoke("NextPeople", this.nextPeopleTime);
		}
	}

	public override void GetExData()
	{
		base.GetExData();
		base.RegisterValue<bool>(this.needLand, "needLand");
	}

	private void Update()
	{
		// This keeps running every frame while succeed holds; doOnce makes ParkOK fire once, and
		// the checks below repeat.
		if (base.isActive && this.parkArea.succeed)
		{
			if (this.doOnce)
			{
				this.doOnce = false;
				this.ParkOK(this.parkArea.center.target.gameObject);
				this.parkArea.gameObject.SetActive(false);
			}
			// Any still-active passenger ends this frame's pass, so completion waits until every
			// passenger object is inactive.
			for (int i = 0; i < this.getInList.Count; i++)
			{
				if (this.getInList[i].gameObject.activeSelf)
				{
					return;
				}
			}
			if (!this.needLand)
			{
				CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().ladder.gameObject.SetActive(true);
				CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().ladder.PlayUp();
			}
			else
			{
				CarParkGameRule.single.userCar.GetComponent<Helicopter>().SetFly();
			}
			CarParkGameRule.single.userCar.isCanUse = true;
			CarParkGameRule.single.decreaseTime = true;
			this.MissionComplete();
		}
	}

	public void CreatePeople()
	{
		// Clearing first drops the previous start's passengers from the list before new ones are
		// added.
		this.getInList.Clear();
		for (int i = 0; i < this.waitPeopleCount; i++)
		{
			GameObject person = UnityEngine.Object.Instantiate<GameObject>(this.peoplePrefabLoader.RandomDancePeoplePrefab().gameObject);
			Transform getInPosition = this.peoplePositions.RandomGetInPosition();
			person.transform.position = getInPosition.position;
			person.transform.rotation = getInPosition.rotation;
			this.getInList.Add(person.GetComponent<DancePeople>());
		}
	}

	public override void MissionComplete()
	{
		// Undoes MissionStart: removes the target, restores the camera and vehicle control, and
		// hides the area and views.
		CarParkGameRule.single.ingameMission.mainTarget.Remove(base.transform);
		CarParkGameRule.single.ChangeCameraBack();
		CarParkGameRule.single.userCar.isCanUse = true;
		this.parkArea.gameObject.SetActive(false);
		for (int i = 0; i < this.view.Length; i++)
		{
			if (this.view[i] != null)
			{
				this.view[i].SetActive(false);
			}
		}
		base.MissionComplete();
	}
}
