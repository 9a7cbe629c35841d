/*
 * Tests the mission tree: sibling order and jumps, parallel parents, IngameMission's list of
 * running tasks and its arrow, and NodeCalculate's progress text. Trees are built under
 * LevelScene's root after its start node and run by advancing time. Completion is read from the
 * "--Done" suffix on GameObject names and from isActive.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : EngineTest
{
    [Fact]
    public void MissionTree_RunsFromIngameMissionToItsSuccessNode_WinningTheRun()
    {
        LevelScene s = new LevelScene(new Vector3(0, 10, 0), true);
        NoUseNode intro = s.Node<NoUseNode>(null, "intro");
        // The root's children are start 0, intro 1, skipped 2, both 3 and success 4, so JumpTo 3
        // goes from intro straight to both and skipped never runs.
        intro.jumpType = MissionNode.JumpType.JUMP;
        intro.JumpTo = 3;
        NoUseNode skipped = s.Node<NoUseNode>(null, "skipped");
        MissionNode both = s.Node<MissionNode>(null, "both");
        both.isParent = true;
        both.isParallel = true;
        NoUseNode first = s.Node<NoUseNode>(both.transform, "first");
        // Because both is parallel, first and last start together; first has useJump off, so its
        // completion starts no sibling.
        first.useJump = false;
        MissionNode last = s.Node<MissionNode>(both.transform, "last");
        last.isAutoComplete = true;
        // Last completes itself and then its parent both, which lets the root move on to success.
        last.isCompleteParent = true;
        SuccessNode success = s.Node<SuccessNode>(null, "success");

        Engine.Run(0.2f);
        // Reaching success wins the run, stops the time decrease and makes the helicopter
        // unusable.
        Assert.Equal(CarParkGameRule.RunState.Won, s.rule.runState);
        Assert.Equal("intro--Done", intro.name);
        Assert.Equal("skipped", skipped.name);
        Assert.Equal("first--Done", first.name);
        Assert.Equal("both--Done", both.name);
        Assert.True(success.isActive);
        Assert.False(s.rule.decreaseTime);
        Assert.False(s.heli.isCanUse);
    }

    [Fact]
    public void MissionJump_StartsNothingPastEitherEnd_AndBackOrJumpStartsThatSibling()
    {
        Transform parent = new GameObject("parent").transform;
        MissionNode[] n = new MissionNode[3];
        for (int i = 0; i < 3; i++)
        {
            n[i] = new GameObject("n" + i).AddComponent<MissionNode>();
            n[i].transform.parent = parent;
        }
        // The last sibling has nothing after it to start.
        n[2].MissionComplete();
        // A node with no parent has nothing to jump to.
        new GameObject("top").AddComponent<MissionNode>().MissionComplete();
        // BACK from the first sibling has nothing before it to start.
        n[0].jumpType = MissionNode.JumpType.BACK;
        n[0].MissionComplete();
        n[1].jumpType = MissionNode.JumpType.JUMP;
        // With three siblings numbered 0 to 2, JumpTo 3 lies past the end.
        n[1].JumpTo = 3;
        n[1].MissionComplete();
        Assert.All(n, node => Assert.False(node.isActive));

        n[1].jumpType = MissionNode.JumpType.BACK;
        // BACK from n[1] starts n[0]; below, JumpTo 1 from n[2] starts n[1].
        n[1].MissionComplete();
        Assert.True(n[0].isActive);
        n[2].jumpType = MissionNode.JumpType.JUMP;
        n[2].JumpTo = 1;
        n[2].MissionComplete();
        Assert.True(n[1].isActive);
    }

    [Fact]
    public void IngameMission_HoldsEachRunningTaskOnce_AimsTheArrowAtTheNewest_AndHidesItWithNone()
    {
        LevelScene s = new LevelScene(new Vector3(0, 10, 0), true);
        MissionNode both = s.Node<MissionNode>(null, "both");
        both.isParent = true;
        both.isParallel = true;
        Task_Land[] tasks = new Task_Land[2];
        for (int i = 0; i < 2; i++)
        {
            tasks[i] = s.Node<Task_Land>(both.transform, "land" + i);
            // The two tasks sit 100 and 200 units out along x, each with a pad that requires
            // landing.
            tasks[i].transform.position = new Vector3(100 * (i + 1), 0, 0);
            tasks[i].parkArea = LevelScene.Pad(tasks[i].transform.position, true);
            tasks[i].useJump = false;
        }
        Engine.Run(0.2f);
        // mainTarget lists the running tasks in start order, and the arrow aims at the newest one.
        Assert.Equal(new[] { tasks[0].transform, tasks[1].transform }, s.root.mainTarget);
        Assert.Same(tasks[1].transform, s.arrow.lookTarget);
        Assert.Equal(Vector3.one, s.arrow.transform.localScale);
        Assert.True(tasks[0].parkArea.gameObject.activeSelf);

        // Completing the newest task turns the arrow back to the one still running.
        tasks[1].MissionComplete();
        Engine.Run(0.1f);
        Assert.Same(tasks[0].transform, s.arrow.lookTarget);
        tasks[0].MissionComplete();
        Engine.Run(0.1f);
        // With no task left, the arrow loses its target and shrinks to zero, and the pad is
        // hidden.
        Assert.Null(s.arrow.lookTarget);
        Assert.Equal(Vector3.zero, s.arrow.transform.localScale);
        Assert.False(tasks[0].parkArea.gameObject.activeSelf);
    }

    [Fact]
    public void NodeCalculate_ShowsCurrentOverTotal()
    {
        Text text = new GameObject("Progress").AddComponent<Text>();
        text.gameObject.AddComponent<NodeCalculate>().showtext = text;
        Engine.Frame(0.02f);
        // Before any count the text reads 0/0; two SumNode calls and one NodeChange give 1/2.
        Assert.Equal("0/0", text.text);
        NodeCalculate.GetInstance.SumNode();
        NodeCalculate.GetInstance.SumNode();
        NodeCalculate.GetInstance.NodeChange();
        Assert.Equal("1/2", text.text);
    }
}
