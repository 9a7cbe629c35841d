using UnityEngine;

public class Task_Land : MissionNode {

	public ParkArea parkArea;

	private bool doOnce=true;

	public override void MissionInit ()
	{
		base.MissionInit ();
		parkArea.gameObject.SetActive(false);
	}

	public override void MissionStart ()
	{
		// Registers this node as a goal while it runs; MissionComplete removes it again.
		CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
		base.MissionStart ();
		parkArea.gameObject.SetActive(true);
		doOnce=true;

	}

	public override void GetExData ()
	{
		base.GetExData ();


	}

	// Update is called once per frame
	void Update () {
		// doOnce makes sure that a pad which stays succeeded completes the mission only once per
		// start.
		if(isActive && parkArea.succeed && doOnce)
		{
			doOnce=false;
			parkArea.gameObject.SetActive(false);
			// Gives control back to the player and restarts the timer before completing.
			CarParkGameRule.single.userCar.isCanUse=true;
            CarParkGameRule.single.decreaseTime = true;
            MissionComplete();
        }
	}

	public override void MissionComplete ()
	{
		CarParkGameRule.single.ingameMission.mainTarget.Remove(transform);
		parkArea.gameObject.SetActive(false);
		base.MissionComplete ();
	}
}
