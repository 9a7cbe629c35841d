/*
 * A mission node that teleports the player's vehicle onto its own transform and sets it to a
 * flying or landed state. Start runs MissionInit then MissionStart, which schedules SetCarPosition
 * a tenth of a second later. Outside free mode, SetCarPosition moves and rotates the vehicle,
 * zeroes its rigidbody motion, and picks the vehicle state and camera from helicopterState. In
 * every mode it then completes the mission. helicopterState round-trips through GetExData and
 * SetExData; SetExData restores only that one value.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetCarPositionNode : MissionNode
{
	public enum HelicopterState
	{
		fly,
		land
	}

	public GameObject view;

	public GameObject parkTable;

	[Header("------------------------------------------------------------------------------------------------------------------------------------------")]
	public SetCarPositionNode.HelicopterState helicopterState;

	public bool haveParkTable;

	/// <summary>
	/// Start calls MissionInit and MissionStart itself, so the node runs as soon as Unity starts
	/// the component.
	/// </summary>
	private void Start()
	{
		this.MissionInit();
		this.MissionStart();
	}

	public override void MissionInit()
	{
		this.view.SetActive(false);
		base.MissionInit();
		if (this.haveParkTable)
		{
			this.parkTable.SetActive(true);
		}
		else
		{
			this.parkTable.SetActive(false);
		}
	}

	public override void MissionStart()
	{
		base.MissionStart();
		// Invoke finds the method by its name string, so renaming SetCarPosition stops it from
		// being called; the delay also pushes the move past this call.
		base.Invoke("SetCarPosition", 0.1f);
	}

	public override void GetExData()
	{
		base.GetExData();
		base.RegisterValue<bool>(this.haveParkTable, "haveParkTable");
		base.RegisterValue<SetCarPositionNode.HelicopterState>(this.helicopterState, "helicopterState");
	}

	public override void SetExData(List<EasyPrefabsStringData> list)
	{
		base.SetExData(list);
		// A value matching neither enum name leaves helicopterState unchanged; if several entries
		// share the name, the last match wins.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].Name == "helicopterState")
			{
				if (list[i].value == SetCarPositionNode.HelicopterState.fly.ToString())
				{
					this.helicopterState = SetCarPositionNode.HelicopterState.fly;
				}
				if (list[i].value == SetCarPositionNode.HelicopterState.land.ToString())
				{
					this.helicopterState = SetCarPositionNode.HelicopterState.land;
				}
			}
		}
	}

	private void SetCarPosition()
	{
		// In free mode the vehicle is left alone, but the mission still completes below.
		if (!ModeInfo.GetSington().IsInFreeMode())
		{
			Transform car = CarParkGameRule.single.userCar.transform;
			Debug.Log("before set position:");
			Debug.Log("Position :" + car.position.x + "... " + car.position.y + "... " + car.position.z);
			Debug.Log("Scale :" + car.localScale.x + "... " + car.localScale.y + "... " + car.localScale.z);
			car.position = transform.position;
			car.eulerAngles = transform.eulerAngles;
			Debug.Log("after set position:");
			Debug.Log("Position :" + car.position.x + "... " + car.position.y + "... " + car.position.z);
			Debug.Log("Scale :" + car.localScale.x + "... " + car.localScale.y + "... " + car.localScale.z);
			// Zeroing both velocities keeps the teleported vehicle from carrying its earlier
			// momentum into the new pose.
			if (car.GetComponent<Rigidbody>())
			{
				Rigidbody body = car.GetComponent<Rigidbody>();
				body.velocity = Vector3.zero;
				body.angularVelocity = Vector3.zero;
			}
			// land switches to the landing camera; any other value means fly and restores the
			// previous camera.
			if (this.helicopterState == SetCarPositionNode.HelicopterState.land)
			{
				CarParkGameRule.single.userCar.state = Helicopter.HelicoperState.Land;
				CarParkGameRule.single.ChangeCameraTo(CarParkGameRule.single.landCamera, true);
			}
			else
			{
				CarParkGameRule.single.userCar.state = Helicopter.HelicoperState.Fly;
				CarParkGameRule.single.ChangeCameraBack();
			}
		}
		this.MissionComplete();
	}

	public override void MissionComplete()
	{
		base.MissionComplete();
	}
}
