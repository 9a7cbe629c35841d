/*
 * Checks world objects: spawning and wandering creatures, an AI car on road points, the hook's
 * ground sensor, a fading tree, a scrolling river texture, notification-driven animation, a
 * position label and editor helper components. Ground and Area build the shared terrain. Area puts
 * an empty MakePositions at height 3 over a 60-unit ground box with a waypoint prefab and nine
 * creature prefabs. It then calls makePositions and setOnterrain, in that order, to create four
 * waypoints and snap them down. Facts step Engine and inspect transforms, layers, materials and
 * animator fields.
 */
using System.Collections.Generic;
using System.Linq;
using EasyEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : EngineTest
{
    /// <summary>
    /// The box is centred at y = -1 with height 1, so its top face is at -0.5. That is the height
    /// later expected for waypoints and creatures.
    /// </summary>
    static void Ground(float size)
    {
        LevelScene.Box("ground", null, new Vector3(0, -1, 0), new Vector3(size, 1, size), false).layer = LevelScene.Ground;
    }

    // An area of four grounded waypoints; of its nine creature prefabs the flyer is the last.
    static MakePositions Area(bool isFlyNpc)
    {
        Ground(60);
        GameObject point = LevelScene.Prefab("point", typeof(OnTerrain));
        // OnTerrain takes a layer mask, so 1 << Ground selects only the ground layer.
        point.GetComponent<OnTerrain>().layer = 1 << LevelScene.Ground;
        MakePositions area = new GameObject("area", typeof(MakePositions)).GetComponent<MakePositions>();
        area.transform.position = new Vector3(0, 3, 0);
        area.randomPosition = point;
        // num and npsNum are both 4, and waypoints fall within a region of 10 around the area.
        area.num = area.npsNum = 4;
        area.region = 10;
        area.positions = new List<Transform>();
        area.isFlyNpc = isFlyNpc;
        area.NPCS = new List<GameObject>();
        for (int i = 0; i < 9; i++)
        {
            GameObject creature = LevelScene.Prefab(i < 8 ? "raptor" : "flyer", typeof(CharacterController), typeof(Animator), typeof(DinosaurAINpc));
            DinosaurAINpc ai = creature.GetComponent<DinosaurAINpc>();
            ai.cc = creature.GetComponent<CharacterController>();
            ai.animator = creature.GetComponent<Animator>();
            ai.speed = 4;
            area.NPCS.Add(creature);
        }
        area.makePositions();
        area.setOnterrain();
        return area;
    }

    [Fact]
    public void Creatures_SpawnOnDistinctGroundedWaypoints_AndWalkBetweenThemWhileTheirAIRuns()
    {
        MakePositions area = Area(false);
        // Each creature must stand exactly on a waypoint; FindIndex gives -1 otherwise. The sorted
        // indices 0 to 3 show four creatures on four distinct waypoints.
        area.setRandomDinosaur();
        Engine.Run(1);

        Assert.All(area.positions, p => Assert.Equal(-0.5f, p.position.y, 3));
        DinosaurAINpc[] creatures = Object.FindObjectsOfType<DinosaurAINpc>();
        List<int> spawns = creatures.Select(c => area.positions.FindIndex(p => p.position == c.transform.position)).ToList();
        Assert.Equal(new[] { 0, 1, 2, 3 }, spawns.OrderBy(i => i));

        // The AI runs for 600 frames, ten seconds at 1/60 s each. A waypoint counts as reached
        // when a creature comes within its own wantDistance. Each creature must reach at least
        // two, stay at -0.5 and report a VerticalValue of 6.
        area.setStartAI(true);
        Dictionary<DinosaurAINpc, HashSet<Transform>> reached = creatures.ToDictionary(c => c, c => new HashSet<Transform>());
        for (int frame = 0; frame < 600; frame++)
        {
            Engine.Frame(1 / 60f);
            foreach (DinosaurAINpc c in creatures)
                reached[c].UnionWith(area.positions.Where(p => Vector3.Distance(p.position, c.transform.position) < c.wantDistance));
        }
        Assert.All(creatures, c => Assert.True(reached[c].Count >= 2));
        Assert.All(creatures, c => Assert.Equal(-0.5f, c.transform.position.y, 3));
        Assert.All(creatures, c => Assert.Equal(6, c.animator.floats["VerticalValue"], 3));
    }

    [Fact]
    public void FlyingCreatures_SpawnAtStart_AndRoamWithoutThePlayer()
    {
        // With isFlyNpc set, no spawn call is made, yet four flyers are expected after the first
        // frame. Over 120 frames, two seconds, each must move more than one unit from its spawn.
        MakePositions area = Area(true);
        Engine.Frame(1 / 60f);
        DinosaurAINpc[] creatures = Object.FindObjectsOfType<DinosaurAINpc>();
        Assert.All(creatures, c => Assert.Equal("flyer(Clone)", c.name));
        Vector3[] spawned = creatures.Select(c => c.transform.position).ToArray();
        float[] farthest = new float[creatures.Length];
        for (int frame = 0; frame < 120; frame++)
        {
            Engine.Frame(1 / 60f);
            for (int i = 0; i < creatures.Length; i++) farthest[i] = System.Math.Max(farthest[i], Vector3.Distance(spawned[i], creatures[i].transform.position));
        }
        Assert.Equal(4, creatures.Length);
        Assert.All(farthest, d => Assert.True(d > 1));
    }

    [Fact]
    public void AICar_DrivesAlongItsRoadPointsToTheLast()
    {
        Ground(200);
        RoadPoint[] road = new RoadPoint[3];
        Vector3[] spots = { new Vector3(0, 0, 20), new Vector3(20, 0, 20), new Vector3(20, 0, -20) };
        // The road is built from the last point back, so each point's next already exists. For
        // example, i = 2 gets null and i = 1 then links road[2].
        for (int i = 2; i >= 0; i--)
        {
            road[i] = new GameObject("road" + i, typeof(RoadPoint)).GetComponent<RoadPoint>();
            road[i].transform.position = spots[i];
            road[i].next = i < 2 ? road[i + 1] : null;
        }
        GameObject car = new GameObject("car", typeof(BoxCollider), typeof(Rigidbody), typeof(AICar));
        car.GetComponent<Rigidbody>().useGravity = false;
        car.GetComponent<Rigidbody>().mass = 1000;
        // Over 600 frames the car must pass within 3.5 units of every point and end with no point
        // left.
        car.GetComponent<AICar>().point = road[0];
        float[] nearest = { 99, 99, 99 };
        for (int frame = 0; frame < 600; frame++)
        {
            Engine.Frame(1 / 60f);
            for (int i = 0; i < 3; i++) nearest[i] = Mathf.Min(nearest[i], Vector3.Distance(car.transform.position, spots[i]));
        }
        Assert.All(nearest, d => Assert.True(d < 3.5f));
        Assert.Null(car.GetComponent<AICar>().point);
    }

    [Fact]
    public void HookSensor_CountsOnlyGroundLayers_AsAPushedRockPassesThrough()
    {
        // The trigger is 1 x 3 x 1 at (5, 0, 0), spanning heights -1.5 to 1.5. The leaf overlaps
        // it on the default layer and is never counted. Only the rock on the ground layer
        // registers, once as it enters and again after it leaves.
        HoolLimit hook = new GameObject("hook", typeof(HoolLimit)).GetComponent<HoolLimit>();
        hook.down = new GameObject("down", typeof(BoxCollider), typeof(HookTrigger)).GetComponent<HookTrigger>();
        hook.down.transform.parent = hook.transform;
        hook.down.transform.position = new Vector3(5, 0, 0);
        hook.down.GetComponent<BoxCollider>().isTrigger = true;
        hook.down.GetComponent<BoxCollider>().size = new Vector3(1, 3, 1);
        hook.down.groundLayer = 1 << LevelScene.Ground;
        GameObject leaf = new GameObject("leaf", typeof(BoxCollider), typeof(Rigidbody));
        leaf.transform.position = new Vector3(5, 1.5f, 0);
        leaf.GetComponent<Rigidbody>().useGravity = false;
        GameObject rock = new GameObject("rock", typeof(BoxCollider), typeof(Rigidbody), typeof(Ctrl)) { layer = LevelScene.Ground };
        rock.GetComponent<Rigidbody>().useGravity = false;

        Engine.Run(0.45f);
        Assert.Equal(1, hook.down.hitCount);
        Assert.Same(rock.transform, hook.down.target);
        Engine.Run(0.5f);
        Assert.Equal(0, hook.down.hitCount);
        Assert.Null(hook.down.target);
    }

    [Fact]
    public void FallenTreeFadesAndGoes_AndTheRiverScrollsItsTexture()
    {
        Material shared = new Material(Shader.Find("Standard"));
        TreeControl tree = new GameObject("tree", typeof(MeshRenderer), typeof(TreeControl)).GetComponent<TreeControl>();
        tree.material = shared;
        UvAnimation river = new GameObject("river", typeof(UvAnimation)).GetComponent<UvAnimation>();
        // The river gets its own copy of the material. The scrolling therefore never touches the
        // shared one the tree starts from.
        river.material = new Material(shared);
        river.offset = 0.25f;
        // One step a second, from 0.1 s on.
        Engine.Run(2.2f);
        // Steps at 0.1, 1.1 and 2.1 s give 3 * 0.25 = 0.75. By 4.2 s the offset is expected to be
        // 1 and startOffset back to 0.
        Assert.Equal(new Vector2(0, 0.75f), river.material.GetTextureOffset("_MainTex"));
        Engine.Run(2f);
        Assert.Equal(0, river.startOffset);
        Assert.Equal(new Vector2(0, 1), river.material.GetTextureOffset("_MainTex"));

        tree.destroyTree();
        // The tree keeps layer 0 at 1.9 s and is on layer 21 by 2.1 s. Reading renderer.material
        // gives an instance, so its alpha fades while the shared material keeps alpha 1. The tree
        // still exists at 14.9 s and is gone by 15.2 s; Unity's == null reports destroyed objects.
        Engine.Run(1.9f);
        Assert.Equal(0, tree.gameObject.layer);
        Engine.Run(0.2f);
        Assert.Equal(21, tree.gameObject.layer);
        Material own = tree.GetComponent<MeshRenderer>().material;
        Assert.InRange(own.color.a, 0.1f, 0.9f);
        Assert.Equal(1, shared.color.a);
        Engine.Run(12.8f);
        Assert.False(tree == null);
        Engine.Run(0.3f);
        Assert.True(tree == null);
    }

    [Fact]
    public void ShowCreatureAnswersNotifications_AndThePlaneLabelShowsThePlayer()
    {
        ShowDinosaurAnimator show = new GameObject("show", typeof(Animator), typeof(ShowDinosaurAnimator)).GetComponent<ShowDinosaurAnimator>();
        show.animator = show.GetComponent<Animator>();
        GameObject rules = new GameObject("rules");
        // The rules object is inactive before CarParkGameRule is added, so that component does not
        // run. The singleton and its userCar are set by hand.
        rules.SetActive(false);
        CarParkGameRule.single = rules.AddComponent<CarParkGameRule>();
        CarParkGameRule.single.userCar = LevelScene.Prefab("Heli-1").AddComponent<Helicopter>();
        new GameObject("player") { tag = "Player" }.transform.position = new Vector3(1, 2, 3);
        Text label = new GameObject("label", typeof(Text), typeof(planePosition)).GetComponent<Text>();
        Engine.Frame(0.02f);

        // Each notification maps to one animator trigger, and "playSurprise" also stops playback.
        // The label stays empty at first and is filled about a second later with the player's
        // position, the scale and the car name.
        NotificationCenter.DefaultCenter.PostNotification(show, "playYes");
        Assert.Equal("yes", show.animator.lastTrigger);
        NotificationCenter.DefaultCenter.PostNotification(show, "playSurprise");
        Assert.Equal("surprised", show.animator.lastTrigger);
        Assert.True(show.animator.playbackStopped);
        Assert.Null(label.text);
        Engine.Run(1.1f);
        Assert.Equal("position x:1  y:2  z:3\nScale x:1 y:1 z:1\n carname:Heli-1", label.text);
    }

    [Fact]
    public void EditorHelpers_SaveTheCargoSpot_GatherWeapons_AndPlayTheFury()
    {
        GameObject task = LevelScene.Prefab("task", typeof(Task_MoveObjs), typeof(MoveThingsHelp));
        Task_MoveObjs move = task.GetComponent<Task_MoveObjs>();
        move.objTransform = new GameObject("cargo").transform;
        move.objTransform.position = new Vector3(4, 5, 6);
        // SavePosition copies the cargo transform's position into personPositionx, personPositiony
        // and personPositionz.
        task.GetComponent<MoveThingsHelp>().SavePosition();
        Assert.Equal(new[] { 4f, 5f, 6f }, new[] { move.personPositionx, move.personPositiony, move.personPositionz });

        GameObject armory = new GameObject("armory", typeof(ReadOnlyExample));
        Transform sword = new GameObject("sword", typeof(Weapon)).transform;
        Transform spare = new GameObject("spare", typeof(Weapon)).transform;
        sword.position = spare.position = Vector3.one;
        sword.parent = spare.parent = armory.transform;
        spare.gameObject.SetActive(false);
        EasyEditorEnemy enemy = new GameObject("enemy", typeof(Animation), typeof(EasyEditorEnemy)).GetComponent<EasyEditorEnemy>();
        // After one frame, only the active weapon under the armory is moved to the origin; the
        // inactive one keeps (1, 1, 1). GetIntoFuryState starts the enemy's Animation.
        Engine.Frame(0.02f);
        Assert.Equal(Vector3.zero, sword.position);
        Assert.Equal(Vector3.one, spare.position);
        enemy.GetIntoFuryState();
        Assert.True(enemy.GetComponent<Animation>().isPlaying);
    }
}
