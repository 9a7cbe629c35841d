/*
 * Builds a small level entirely in code, then drives it from typed commands until the run is won
 * or lost, the input ends, or "quit" is read. BuildLevel fills the three static fields. The
 * command loop, Play and Report all read those fields, so BuildLevel must run before anything
 * else. Play advances the game in fixed steps of one sixtieth of a second, and Report prints a
 * status line.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does Unity's part for the "ingame" level: builds what the level's scene holds, plays it and
/// reads typed commands from standard input: "&lt;axis&gt; &lt;value&gt;" holds a stick (LeftVertical,
/// LeftHorizontal, Vertical, Horizontal), "wait &lt;seconds&gt;" plays on, "quit" ends. Once a second
/// of game time it prints the aircraft and the mission.
/// </summary>
static class Program
{
    static Helicopter helicopter;
    static CarParkGameRule rule;
    static MissionNode[] nodes;

    static void Main()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "ingame-example");
        SceneManager.LoadScene("ingame");
        BuildLevel();
        string line;
        // The loop stops when the rule leaves Playing or standard input closes, where ReadLine
        // returns null. Either way, control falls through to a final report.
        while (rule.runState == CarParkGameRule.RunState.Playing && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            // The invariant culture makes "0.5" parse the same under any locale. A command with no
            // value gets 0, so a bare "wait" plays no frames and a bare axis name sets that axis
            // to 0.
            float value = words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 0f;
            if (words[0] == "wait") Play(value);
            else Engine.SetAxis(words[0], value);
        }
        Report();
        Console.WriteLine("run: " + rule.runState);
    }

    static void Play(float seconds)
    {
        // The step count is seconds times 60, rounded. For example, "wait 2.5" runs 150 steps,
        // fewer if the run ends part way.
        for (int i = 0; i < Math.Round(seconds * 60) && rule.runState == CarParkGameRule.RunState.Playing; i++)
        {
            Engine.Frame(1f / 60f);
            // With sixtieth-of-a-second steps, every 60th frame is one game second apart.
            if (Time.frameCount % 60 == 0) Report();
        }
    }

    static void Report()
    {
        Vector3 p = helicopter.transform.position;
        string mission = string.Empty;
        // This uses the GameObject names, not nodeName, and lists every node whatever its state.
        // With the level below it gives " [Start] [Land] [Success]".
        foreach (MissionNode node in nodes) mission += " [" + node.name + "]";
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "t={0:0}s {1} pos=({2:0.0}, {3:0.0}, {4:0.0}) power={5:0.00} time left={6:0}s mission:{7}",
            Time.time, helicopter.state, p.x, p.y, p.z, helicopter.powerValue, rule.leftTime, mission));
    }

    /// <summary>
    /// Passing false keeps the child's local transform at its defaults, so it sits exactly at its
    /// parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static void BuildLevel()
    {
        GameObject ground = new GameObject("Ground");
        ground.layer = 10;
        ground.transform.position = new Vector3(0, -0.5f, 0);
        // The box is 1 high and centred at -0.5, so its top face is at y = 0.
        Box(ground, new Vector3(400, 1, 400), false);

        GameObject camera = new GameObject("PlayerCamera", typeof(Camera));
        camera.tag = "MainCamera";

        // Effects the helicopter spawns when it is hit, kept under an inactive holder as prefabs.
        GameObject prefabs = new GameObject("Prefabs");
        // Objects created under this inactive holder stay inactive in the scene.
        prefabs.SetActive(false);

        GameObject aircraft = new GameObject("Helicopter");
        aircraft.tag = "Player";
        // With a collider 1 high, a centre at y 0.5 rests the aircraft's underside on the ground's
        // top face.
        aircraft.transform.position = new Vector3(0, 0.5f, 0);
        Rigidbody body = aircraft.AddComponent<Rigidbody>();
        body.mass = 1000;
        body.drag = 1;
        body.angularDrag = 2;
        Box(aircraft, new Vector3(2, 1, 4), false);
        GameObject hull = Child(aircraft, "Body");
        Child(hull, "Center");
        Box(Child(hull, "Up"), new Vector3(2, 0.5f, 4), false).transform.localPosition = new Vector3(0, 1, 0);
        Box(Child(aircraft, "ParkCube"), Vector3.one, true);
        aircraft.AddComponent<HelicopterCtrl>();
        helicopter = aircraft.AddComponent<Helicopter>();
        helicopter.body = hull.transform;
        helicopter.groundLayer = SRLayerMask.Ground;
        // All three effects share one inactive object.
        helicopter.hitEffect = helicopter.fireEffct = helicopter.expoEffct = Child(prefabs, "Effect");
        helicopter.breakBodys = new GameObject[0];

        // AddComponent runs Awake at once but Start later. userCar, which Start uses, is set
        // before the first frame.
        rule = new GameObject("GameRule").AddComponent<CarParkGameRule>();
        rule.userCar = helicopter;
        rule.playerCamera = camera;

        MissionArrow arrow = new GameObject("MissionArrow").AddComponent<MissionArrow>();
        arrow.target = aircraft.transform;

        GameObject root = new GameObject("Mission");
        IngameMission mission = root.AddComponent<IngameMission>();
        mission.nodeName = "Mission";
        mission.isParent = true;
        mission.missionArrow = arrow;
        rule.ingameMission = mission;
        new GameObject("ModeInfo").AddComponent<ModeInfo>();

        // The mission starts from its first node, which places the aircraft landed at its start.
        SetCarPositionNode start = Child(root, "Start").AddComponent<SetCarPositionNode>();
        start.nodeName = "Start";
        // The start node sits where the aircraft already is.
        start.transform.position = aircraft.transform.position;
        start.view = new GameObject("StartView");
        start.parkTable = new GameObject("ParkTable");
        start.helicopterState = SetCarPositionNode.HelicopterState.land;

        GameObject pad = new GameObject("Pad");
        pad.transform.position = new Vector3(0, 0, 40);
        ParkArea area = pad.AddComponent<ParkArea>();
        area.needLanded = true;
        area.bestStopPosition = pad.transform;
        GameObject center = Child(pad, "Center");
        // The 8 × 6 × 8 trigger is raised 3 on its centre, so it spans from pad level to 6 above
        // it.
        Box(center, new Vector3(8, 6, 8), true).center = new Vector3(0, 3, 0);
        area.center = center.AddComponent<AreaTrigger>();

        Task_Land land = Child(root, "Land").AddComponent<Task_Land>();
        land.nodeName = "Land on the pad";
        land.parkArea = area;
        land.transform.position = pad.transform.position;
        SuccessNode success = Child(root, "Success").AddComponent<SuccessNode>();
        success.nodeName = "Rescue done";
        // Report lists nodes in this order.
        nodes = new MissionNode[] { start, land, success };
    }
}
