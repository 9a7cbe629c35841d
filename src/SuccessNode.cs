/*
 * Final mission node: once started, it posts a MissionComplete notification through the default
 * NotificationCenter with itself as the sender.
 */
using UnityEngine;

public class SuccessNode : MissionNode {

	public override void MissionInit ()
	{
		base.MissionInit ();
	}

	public override void MissionStart ()
	{
		base.MissionStart ();
        NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
        
    }

	public override void MissionComplete ()
	{
		base.MissionComplete ();
	}
}
