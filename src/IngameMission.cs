using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's root mission node. Its tree starts from its first child, a SetCarPositionNode that
/// starts itself; the root aims the level's MissionArrow at the newest running task.
/// </summary>
public class IngameMission : MissionNode
{
    // The transforms of the running tasks, in the order they started.
    public List<Transform> mainTarget = new List<Transform>();

    public MissionArrow missionArrow;

    void Update()
    {
        if (missionArrow != null)
        {
            // No target hides the arrow.
            missionArrow.lookTarget = mainTarget.Count > 0 ? mainTarget[mainTarget.Count - 1] : null;
        }
    }
}
