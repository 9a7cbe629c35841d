/*
 * Checks the mission nodes and level rules of the aircraft game in the EngineTest harness. Each
 * fact builds a LevelScene from a start position and adds task nodes with s.Node. Tasks are
 * pointed at pads from LevelScene.Pad, then the fact steps Engine with Run, Frame or SetAxis. It
 * then asserts positions, active flags, camera switches and the rule's run state. People builds
 * the passenger setup shared by the ladder and goods facts. Exported reads an integer that a node
 * reports in its data list.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TaskTests : EngineTest
{
    /// <summary>
    /// Cameras are matched by name: rule.landCamera, rule.cameraList and the task's cameraName hold
    /// these same strings.
    /// </summary>
    static GameObject Camera(string name)
    {
        return new GameObject(name, typeof(Camera));
    }

    // The level's people: a loader of one prefab, the bus, and one waiting spot.
    static PeoplePositions People(Vector3 spot)
    {
        // The person prefab carries LookAtCamera; the ladder fact expects it to be switched off
        // when the person boards. The bus's peoplePrefabLoader points back at the bus, which holds
        // the loader.
        DancePeople prefab = LevelScene.Prefab("Person", typeof(LookAtCamera)).AddComponent<DancePeople>();
        GameObject bus = new GameObject("Bus", typeof(BusContainer));
        bus.AddComponent<PeoplePrefabLoader>().dancePeoplePrefabs = new[] { prefab };
        bus.GetComponent<BusContainer>().peoplePrefabLoader = bus;
        PeoplePositions positions = new GameObject("Spots").AddComponent<PeoplePositions>();
        positions.emptyGetInPosition.Add(LevelScene.Child("Spot", null, spot));
        return positions;
    }

    /// <summary>
    /// GetExData has to run first so that dataList is filled. A missing name or a non-integer value
    /// makes this throw rather than return a default.
    /// </summary>
    static int Exported(MissionNode node, string name)
    {
        node.GetExData();
        return int.Parse(node.dataList.Find(d => d.Name == name).value);
    }

    [Fact]
    public void SetCarPositionNode_PlacesTheAircraftLanded_WithTheLandCameraBehindAFade()
    {
        // The aircraft starts at (0, 10, 0), and the start node asks for a landed placement at
        // (50, 0.5, 50) facing 90 degrees. The black Image starts fully transparent for the fade.
        LevelScene s = new LevelScene(new Vector3(0, 10, 0), true);
        GameObject black = new GameObject("Black", typeof(Image), typeof(Canvas));
        black.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        black.AddComponent<BlackCanvas>();
        s.rule.landCamera = "LandCamera";
        GameObject landCamera = Camera("LandCamera");
        s.start.transform.position = new Vector3(50, 0.5f, 50);
        s.start.transform.eulerAngles = new Vector3(0, 90, 0);
        s.start.helicopterState = SetCarPositionNode.HelicopterState.land;
        MissionNode next = s.Node<MissionNode>(null, "next");

        // By 0.5 s the aircraft is expected to be moved, landed and the next node active, with the
        // player camera still on. By 1.7 s the land camera has taken over and the height is still
        // 0.5.
        Engine.Run(0.5f);
        LevelScene.Near(new Vector3(50, 0.5f, 50), s.heli.transform.position);
        Assert.InRange(s.heli.transform.eulerAngles.y, 89.9f, 90.1f);
        Assert.Equal(Helicopter.HelicoperState.Land, s.heli.state);
        Assert.True(next.isActive);
        Assert.False(s.start.parkTable.activeSelf);
        Assert.True(s.playerCamera.activeSelf);
        Assert.False(landCamera.activeSelf);
        Engine.Run(1.2f);
        Assert.True(landCamera.activeSelf);
        Assert.False(s.playerCamera.activeSelf);
        Assert.InRange(s.heli.transform.position.y, 0.49f, 0.51f);
    }

    [Fact]
    public void SetCarPositionNode_InFreeModeLeavesTheAircraft_ButCompletes()
    {
        LevelScene s = new LevelScene(new Vector3(0, 10, 0), true);
        // In free mode the aircraft stays at its start of (0, 10, 0). The node still finishes,
        // marked by the "--Done" suffix on its name.
        s.mode.freeMode = true;
        s.start.transform.position = new Vector3(50, 0.5f, 50);
        Engine.Run(0.5f);
        LevelScene.Near(new Vector3(0, 10, 0), s.heli.transform.position);
        Assert.Equal("start--Done", s.start.name);
    }

    [Fact]
    public void TaskLand_CompletesOnlyOnceTheAircraftHasLandedOnItsPad()
    {
        // The aircraft hovers 6 units above a pad at the origin. After one second the node is
        // active and the pad centre has a target. Holding LeftVertical at -1 for another second
        // should land it, hide the pad and, with a SuccessNode next, give Won.
        LevelScene s = new LevelScene(new Vector3(0, 6, 0), true);
        Task_Land land = s.Node<Task_Land>(null, "land");
        land.parkArea = LevelScene.Pad(Vector3.zero, true);
        s.Node<SuccessNode>(null, "success");
        Engine.Run(1);
        Assert.True(land.isActive);
        Assert.NotNull(land.parkArea.center.target);

        Engine.SetAxis("LeftVertical", -1);
        Engine.Run(1);
        Assert.Equal(Helicopter.HelicoperState.Land, s.heli.state);
        Assert.False(land.isActive);
        Assert.False(land.parkArea.gameObject.activeSelf);
        Assert.Equal(CarParkGameRule.RunState.Won, s.rule.runState);
    }

    [Fact]
    public void TaskLadder_HoversOverThePad_AndItsPeopleClimbAboard()
    {
        LevelScene s = new LevelScene(new Vector3(0, 6, 0), true);
        s.rule.cameraList = new[] { "LadderCamera" };
        GameObject ladderCamera = Camera("LadderCamera");
        // The "Help_Female1" source sits under a MasterAudio object. It is expected to be playing
        // within 0.2 s of the task starting.
        GameObject help = LevelScene.Child("Help_Female1", new GameObject("MasterAudio", typeof(MasterAudio)).transform, Vector3.zero).gameObject;
        help.AddComponent<AudioSource>().clip = AudioClip.Create("help", 44100, 1, 44100, false);
        Task_LadderNode task = s.Node<Task_LadderNode>(null, "ladder");
        task.parkArea = LevelScene.Pad(Vector3.zero, false);
        task.parkArea.center.task_LadderNode = task;
        task.cameraName = "LadderCamera";
        task.peoplePositions = People(new Vector3(3, 0, 3));
        task.view = new GameObject[0];
        s.Node<SuccessNode>(null, "success");

        Engine.Run(0.2f);
        Assert.True(help.GetComponent<AudioSource>().isPlaying);
        DancePeople person = task.getInList[0];
        LevelScene.Near(new Vector3(3, 0, 3), person.transform.position);
        // By 2.3 s the aircraft should hover at height 4 over the pad with the ladder out at unit
        // scale. The ladder camera is on, controls are locked and the first person has stopped
        // facing the camera.
        Engine.Run(2.1f);
        LevelScene.Near(new Vector3(0, 4, 0), s.heli.transform.position);
        Assert.True(s.ctrl.ladder.gameObject.activeSelf);
        LevelScene.Near(Vector3.one, s.ctrl.ladder.transform.localScale);
        Assert.True(ladderCamera.activeSelf);
        Assert.False(s.heli.isCanUse);
        Assert.False(person.GetComponent<LookAtCamera>().enabled);
        Assert.True(person.gameObject.activeSelf);

        // Four seconds later the person has boarded: hidden and listed in the bus singleton's
        // inbusPersons. The player camera returns and the run is Won. The ladder is hidden 1.1 s
        // after that.
        Engine.Run(4);
        Assert.False(person.gameObject.activeSelf);
        Assert.Contains(person, BusContainer.GetSington().inbusPersons);
        Assert.False(task.isActive);
        Assert.True(s.playerCamera.activeSelf);
        Assert.Equal(CarParkGameRule.RunState.Won, s.rule.runState);
        Engine.Run(1.1f);
        Assert.False(s.ctrl.ladder.gameObject.activeSelf);

        // Started again, it parks and boards its new passengers.
        task.MissionStart();
        DancePeople next = task.getInList[0];
        Engine.Run(7);
        Assert.False(next.gameObject.activeSelf);
        Assert.Contains(next, BusContainer.GetSington().inbusPersons);
        Assert.False(task.isActive);
    }

    [Fact]
    public void TaskMoveObjs_HooksALoadAtOnePad_AndDropsItAtTheNext()
    {
        // Two pads sit at x = 0 and x = 50 (50 * i), each with its best stop 15 units up. Only the
        // first task loads, and only it gets the load prefab and spot.
        LevelScene s = new LevelScene(new Vector3(0, 6, 0), true);
        GameObject load = LevelScene.Prefab("Load", typeof(Rigidbody), typeof(BoxCollider), typeof(HangObj));
        Task_MoveObjs[] tasks = new Task_MoveObjs[2];
        for (int i = 0; i < 2; i++)
        {
            tasks[i] = s.Node<Task_MoveObjs>(null, "move" + i);
            tasks[i].parkArea = LevelScene.Pad(new Vector3(50 * i, 0, 0), false);
            tasks[i].parkArea.bestStopPosition.localPosition = new Vector3(0, 15, 0);
            tasks[i].view = new GameObject[0];
            tasks[i].isLoading = i == 0;
        }
        tasks[0].hangObj = new[] { load };
        tasks[0].objTransform = LevelScene.Child("LoadSpot", null, new Vector3(5, 0, 5));
        s.Node<SuccessNode>(null, "success");

        // After 6 s the hook holds a clone of the load as its child, 4 units up, and the second
        // task has taken over.
        Engine.Run(6);
        GameObject hooked = s.ctrl.hook.HookedObj;
        Assert.Equal("Load(Clone)", hooked.name);
        Assert.Same(s.ctrl.hook.transform, hooked.transform.parent);
        LevelScene.Near(new Vector3(0, 4, 0), hooked.transform.position);
        Assert.False(tasks[0].isActive);
        Assert.True(tasks[1].isActive);

        // Moving the aircraft straight over the second pad lets the fact skip the flight. The load
        // is released within 3 s and settles to a height of 0.5 within 5 more.
        s.heli.transform.position = new Vector3(50, 6, 0);
        Engine.Run(3);
        Assert.Null(s.ctrl.hook.HookedObj);
        Assert.Null(hooked.transform.parent);
        Engine.Run(5);
        Assert.InRange(hooked.transform.position.y, 0.49f, 0.51f);
        Assert.False(s.ctrl.hook.gameObject.activeSelf);
        Assert.Equal(CarParkGameRule.RunState.Won, s.rule.runState);
    }

    [Fact]
    public void TaskPutOutFire_PlaysWaterOnTheFireUntilItIsOut()
    {
        // The aircraft starts at (3, 6, 3), beside a fire on a pad at the origin. The fire needs 2
        // seconds of water.
        LevelScene s = new LevelScene(new Vector3(3, 6, 3), true);
        FirePoint fire = LevelScene.Box("Fire", null, Vector3.zero, new Vector3(2, 2, 2), true).AddComponent<FirePoint>();
        fire.needTime = 2;
        ParticleSystem flames = LevelScene.Child("Flames", fire.transform, Vector3.zero).gameObject.AddComponent<ParticleSystem>();
        flames.Play();
        Task_PutOutFire task = s.Node<Task_PutOutFire>(null, "fire");
        task.parkArea = LevelScene.Pad(Vector3.zero, false);
        task.firePoint = fire;
        task.view = new GameObject[0];
        s.Node<SuccessNode>(null, "success");

        // At 2.5 s the aircraft hovers at height 4 with water on, and the fire is still burning.
        // Two seconds more put it out, stop its flames, turn the water off and win the run.
        Engine.Run(2.5f);
        LevelScene.Near(new Vector3(0, 4, 0), s.heli.transform.position);
        Assert.True(s.ctrl.water.activeSelf);
        Assert.False(fire.hasOver);
        Assert.True(task.isActive);
        Engine.Run(2);
        Assert.True(fire.hasOver);
        Assert.False(flames.isPlaying);
        Assert.False(s.ctrl.water.activeSelf);
        Assert.Equal(CarParkGameRule.RunState.Won, s.rule.runState);
    }

    [Fact]
    public void TaskThrowGoods_DropsItsGoodsOneASecond_FromTheHoveringAircraft_AndCompletes()
    {
        LevelScene s = new LevelScene(new Vector3(0, 6, 0), true);
        GameObject goods = LevelScene.Prefab("Goods", typeof(Rigidbody));
        goods.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        Task_ThrowGoods task = s.Node<Task_ThrowGoods>(null, "throw");
        task.parkArea = LevelScene.Pad(Vector3.zero, false);
        task.parkArea.center.isThrowThing = true;
        task.parkArea.center.task_ThrowGoods = task;
        task.peoplePositions = People(new Vector3(3, 0, 3));
        task.view = new GameObject[0];
        task.goodPrefab = new[] { goods };
        s.Node<SuccessNode>(null, "success");
        // The goods appear inside the test aircraft's boxes and stack up into its Up box: a high
        // hp keeps those bumps from wrecking it, whatever the random count.
        s.heli.hp = 100;

        Engine.Run(0.2f);
        // The goods count is random, so it is read before any drop. Later reads must export 0. The
        // number of people waiting must match waitPeopleCount.
        int count = Exported(task, "goodNumber");
        Assert.Equal(Exported(task, "waitPeopleCount"), task.getInList.Count);
        // The goods drop from inside the hovering aircraft, which keeps its height.
        float lowest = 99;
        // The loop allows one second per good plus 1.5 s. For example, 3 goods give (1.5 + 3) * 60
        // = 270 frames, which is 4.5 s.
        for (int frame = 0; frame < (1.5f + count) * 60; frame++)
        {
            Engine.Frame(1 / 60f);
            lowest = System.Math.Min(lowest, s.heli.transform.position.y);
        }
        Assert.InRange(lowest, 3.95f, 4.05f);
        Assert.Equal(CarParkGameRule.RunState.Won, s.rule.runState);
        Engine.Run(1);
        List<GameObject> dropped = new List<GameObject>();
        // Only spawned copies are named "Goods(Clone)", so the prefab itself is not counted.
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            if (t.name == "Goods(Clone)") dropped.Add(t.gameObject);
        }
        Assert.Equal(count, dropped.Count);
        Assert.Equal(0, Exported(task, "goodNumber"));
    }

    [Fact]
    public void DeadZone_LosesTheRunWhenTheAircraftFliesIntoIt()
    {
        LevelScene s = new LevelScene(new Vector3(0, 10, 0), true);
        // The zone box is centred at z = 10 with depth 2, so its near face is at z = 9, ahead of
        // the aircraft at z = 0. Standing still for a second keeps the run Playing. Forward input
        // for 1.5 s carries the aircraft in and loses the run.
        LevelScene.Box("Zone", null, new Vector3(0, 10, 10), new Vector3(10, 10, 2), true).AddComponent<DeadZone>();
        Engine.Run(1);
        Assert.Equal(CarParkGameRule.RunState.Playing, s.rule.runState);
        Engine.SetAxis("Vertical", 1);
        Engine.Run(1.5f);
        Assert.Equal(CarParkGameRule.RunState.Lost, s.rule.runState);
        Assert.False(s.heli.isCanUse);
    }

    [Fact]
    public void LevelTime_RunsDownOnlyWhileDecreasing_AndLosesTheRunAtZero()
    {
        LevelScene s = new LevelScene(new Vector3(0, 10, 0), true);
        // While decreaseTime is false, three seconds leave leftTime at 2. Once it is on, one
        // second brings it near 1, and 1.1 more would give -0.1. The expected value is exactly 0
        // and a lost run.
        s.rule.leftTime = 2;
        s.rule.decreaseTime = false;
        Engine.Run(3);
        Assert.Equal(2f, s.rule.leftTime);
        s.rule.decreaseTime = true;
        Engine.Run(1);
        Assert.InRange(s.rule.leftTime, 0.9f, 1.1f);
        Assert.Equal(CarParkGameRule.RunState.Playing, s.rule.runState);
        Engine.Run(1.1f);
        Assert.Equal(0f, s.rule.leftTime);
        Assert.Equal(CarParkGameRule.RunState.Lost, s.rule.runState);
        Assert.False(s.heli.isCanUse);
    }
}
