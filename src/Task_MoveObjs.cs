/*
 * A mission node where the player's helicopter parks over a marked spot and either picks up a
 * hanging object with its hook or drops the one it carries. With isLoading set, MissionStart
 * spawns hangObj[objNumber] above objTransform. Update catches the first parkArea success and
 * calls ParkOK, which locks the vehicle, pauses the timer, switches camera and snaps the
 * helicopter to bestStopPosition. When that move finishes, ChangePosisionOver either lowers the
 * hook and hooks the object, or releases the held object and raises the hook. Both paths end in
 * DelayComplete, which restores control and the timer and completes the mission.
 */
using System;
using UnityEngine;
using DG.Tweening;
public class Task_MoveObjs : MissionNode
{
	public Transform objTransform;

	private GameObject objInstance;

	private HelicopterCtrl helicopterCtrl;

	public ParkArea parkArea;

	public GameObject[] view;

	/// <summary>
	/// These three floats copy objTransform's position when SavePosition runs and are registered in
	/// GetExData; CreatObj reads objTransform directly.
	/// </summary>
	public float personPositionx;

	public float personPositiony;

	public float personPositionz;

	public GameObject[] hangObj;

	/// <summary>
	/// Index into hangObj; Range only limits the inspector slider, so hangObj must still have at
	/// least objNumber + 1 entries.
	/// </summary>
	[Range(0f, 5f)]
	public int objNumber;

	public bool isLoading = true;

	[Header("摄像机名字", order = 1)]
	[Header("----------------------------------------------------------------------------------------------------------------------------------------------------")]
	public string cameraName = "Camera_Ladder";

	/// <summary>
	/// Reset in MissionStart so ParkOK fires once per start even though Update polls every frame.
	/// </summary>
	private bool doOnce = true;

	public void SavePosition()
	{
		this.personPositionx = this.objTransform.position.x;
		this.personPositiony = this.objTransform.position.y;
		this.personPositionz = this.objTransform.position.z;
	}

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
	}

	public override void MissionStart()
	{
		CarParkGameRule.single.ingameMission.mainTarget.Add(base.transform);
		base.MissionStart();
		this.parkArea.gameObject.SetActive(true);
		this.doOnce = true;
		for (int i = 0; i < this.view.Length; i++)
		{
			if (this.view[i] != null)
			{
				this.view[i].SetActive(true);
			}
		}
		// Cached for ChangePosisionOver and DoThrow, which reach the hook through it.
		this.helicopterCtrl = CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>();
		if (this.isLoading)
		{
			this.CreatObj();
		}
	}

	public override void GetExData()
	{
		base.GetExData();
		base.RegisterValue<float>(this.personPositionx, "personPositionx");
		base.RegisterValue<float>(this.personPositiony, "personPositiony");
		base.RegisterValue<float>(this.personPositionz, "personPositionz");
		base.RegisterValue<int>(this.objNumber, "objNumber");
	}

	public void CreatObj()
	{
		this.objInstance = UnityEngine.Object.Instantiate<GameObject>(this.hangObj[this.objNumber]);
		// The object appears 10 units above objTransform: a transform at (3, 0, 7) spawns it at
		// (3, 10, 7).
		this.objInstance.transform.position = new Vector3(this.objTransform.position.x, this.objTransform.position.y + 10f, this.objTransform.position.z);
	}

	private void Update()
	{
		if (base.isActive && this.parkArea.succeed && this.doOnce)
		{
			this.doOnce = false;
			this.ParkOK(this.parkArea.center.target.gameObject);
			this.parkArea.gameObject.SetActive(false);
		}
	}

	private void ParkOK(GameObject obj)
	{
		CarParkGameRule.single.userCar.isCanUse = false;
		CarParkGameRule.single.decreaseTime = false;
		CarParkGameRule.single.ChangeCameraTo(this.cameraName, true);
		// A duration of 0 snaps the helicopter into place, and ChangePosisionOver runs as the
		// completion callback.
		CarParkGameRule.single.userCar.gameObject.GetComponent<HelicopterCtrl>().SetToPosition(this.parkArea.bestStopPosition, 0f, this.ChangePosisionOver);
	}

	public void ChangePosisionOver()
	{
		if (this.isLoading)
		{
			this.helicopterCtrl.hook.gameObject.SetActive(true);
			this.helicopterCtrl.hook.HookPlayDown();
			// Hooking waits 4.28 s after the hook starts lowering, then DoHook completes 0.5 s
			// later.
			base.Invoke("DoHook", 4.28f);
		}
		else
		{
			base.Invoke("DoThrow", 2f);
		}
	}

	public void DoHook()
	{
		this.objInstance.GetComponent<HangObj>().SetHooked();
		base.Invoke("DelayComplete", 0.5f);
	}

	public void DoThrow()
	{
		// Unloading releases whatever object the hook currently holds before raising the hook.
		this.helicopterCtrl.hook.HookedObj.GetComponent<HangObj>().SetUnHooked();
		this.helicopterCtrl.hook.HookPlayUp();
		// Hides the hook 4.28 s after it starts rising, ignoring time scale, then finishes like
		// the loading path.
		DOVirtual.DelayedCall(4.28f, delegate
		{
			this.helicopterCtrl.hook.gameObject.SetActive(false);
			this.DelayComplete();
		}, true);
	}

	public void DelayComplete()
	{
		// Only this path turns decreaseTime back on; MissionComplete itself restores control but
		// not the timer.
		CarParkGameRule.single.userCar.isCanUse = true;
		CarParkGameRule.single.decreaseTime = true;
		this.MissionComplete();
	}

	public override void MissionComplete()
	{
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
