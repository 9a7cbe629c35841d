using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's root mission node. It starts its tree on its first Update, once every node has run
/// its own Start, and aims the level's MissionArrow at the newest running task.
/// </summary>
public class IngameMission : MissionNode
{
    // The transforms of the running tasks, in the order they started.
    public List<Transform> mainTarget = new List<Transform>();

    public MissionArrow missionArrow;

    private bool started;

    void Update()
    {
        if (!started)
        {
            started = true;
            MissionStart();
        }
        if (missionArrow != null)
        {
            // No target hides the arrow.
            missionArrow.lookTarget = mainTarget.Count > 0 ? mainTarget[mainTarget.Count - 1] : null;
        }
    }
}
