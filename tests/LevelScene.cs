/*
 * Builds a small helicopter level for the mission tests. There is a ground box on its own layer, a
 * rigidbody helicopter with its body, triggers and controller parts, a tagged camera, and a
 * CarParkGameRule wired to the helicopter, the camera and the IngameMission root. Nodes added
 * later through Node become children of that root after the start node, which the constructor
 * creates first. The static helpers Child, Box, Prefab and Pad build plain objects for the scene
 * and for tests.
 */
using System;
using UnityEngine;

/// <summary>
/// What the helicopter level's scene holds: the ground, the player's helicopter (body with Center
/// and Up, ParkCube, ladder, hook, water), the player camera, the rule, the mode and the mission
/// root, whose first child, a SetCarPositionNode at the aircraft's start, starts the mission.
/// </summary>
class LevelScene
{
    /// <summary>
    /// Layer index for the ground; heli.groundLayer turns it into the mask 1 &lt;&lt; 8 = 256.
    /// </summary>
    public const int Ground = 8;
    public Helicopter heli;
    public HelicopterCtrl ctrl;
    public CarParkGameRule rule;
    public IngameMission root;
    public SetCarPositionNode start;
    public ModeInfo mode;
    public MissionArrow arrow;
    public GameObject playerCamera;

    public LevelScene(Vector3 heliAt, bool flying)
    {
        // The box is 1 high and centred at y -0.5, so its top surface lies at y 0.
        Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400), false).layer = Ground;
        GameObject h = new GameObject("Helicopter", typeof(Rigidbody));
        h.tag = "Player";
        h.transform.position = heliAt;
        // An aircraft that starts in the air is held there until its state is set.
        h.GetComponent<Rigidbody>().useGravity = !flying;
        h.GetComponent<Rigidbody>().mass = 1000;
        // The skid spans local y -0.5 to 0, so an aircraft resting on the ground has its origin
        // about 0.5 above it.
        Box("Skid", h.transform, new Vector3(0, -0.25f, 0), new Vector3(2, 0.5f, 4), false);
        Transform body = new GameObject("Body").transform;
        body.parent = h.transform;
        body.localPosition = Vector3.zero;
        Child("Center", body, Vector3.zero);
        Box("Up", body, new Vector3(0, 1, 0), new Vector3(3, 0.5f, 5), false);
        GameObject cube = Box("ParkCube", h.transform, Vector3.zero, Vector3.one, true);
        // The parking trigger carries a BusRoadInfo whose list holds one Door point, one unit
        // forward.
        cube.AddComponent<BusRoadInfo>().list.Add(Child("Door", cube.transform, new Vector3(0, 0, 1)));
        heli = h.AddComponent<Helicopter>();
        heli.body = body;
        heli.groundLayer = 1 << Ground;
        heli.hitEffect = Prefab("Hit");
        heli.fireEffct = Prefab("Fire");
        heli.expoEffct = Prefab("Explosion");
        // An empty array is used rather than null, so nothing is handed to the helicopter for
        // broken parts.
        heli.breakBodys = new GameObject[0];
        // The aircraft's state and the start node's helicopterState below both follow flying, so
        // the scene and the node agree on how the aircraft begins.
        heli.state = flying ? Helicopter.HelicoperState.Fly : Helicopter.HelicoperState.Land;
        ctrl = h.AddComponent<HelicopterCtrl>();
        ctrl.ladder = Child("Ladder", h.transform, Vector3.zero).gameObject.AddComponent<HelicopterLadder>();
        // The ladder, hook and water start inactive, leaving the controller to switch them on.
        ctrl.ladder.gameObject.SetActive(false);
        ctrl.hook = Child("Hook", h.transform, new Vector3(0, -1, 0)).gameObject.AddComponent<HelicopterHook>();
        ctrl.hook.gameObject.SetActive(false);
        ctrl.water = Box("Water", h.transform, new Vector3(0, -5, 0), new Vector3(4, 10, 4), true);
        ctrl.water.tag = "Water";
        ctrl.water.SetActive(false);

        playerCamera = new GameObject("PlayerCamera", typeof(Camera));
        // The MainCamera tag lets Camera.main find this camera.
        playerCamera.tag = "MainCamera";
        arrow = new GameObject("Arrow").AddComponent<MissionArrow>();
        arrow.target = h.transform;
        root = new GameObject("Mission").AddComponent<IngameMission>();
        root.isParent = true;
        root.missionArrow = arrow;
        rule = new GameObject("Rule").AddComponent<CarParkGameRule>();
        rule.userCar = heli;
        rule.playerCamera = playerCamera;
        rule.ingameMission = root;
        mode = new GameObject("Mode").AddComponent<ModeInfo>();
        // Node reads root when no parent is passed, so root must already exist here; as the first
        // node created, start is the root's child 0 in every test.
        start = Node<SetCarPositionNode>(null, "start");
        start.transform.position = heliAt;
        start.view = new GameObject("View");
        start.parkTable = new GameObject("Table");
        start.helicopterState = flying ? SetCarPositionNode.HelicopterState.fly : SetCarPositionNode.HelicopterState.land;
    }

    public static void Near(Vector3 expected, Vector3 actual)
    {
        // Positions match when they lie within 0.01 of each other; the message shows both vectors.
        Xunit.Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
    }

    public static Transform Child(string name, Transform parent, Vector3 localPosition)
    {
        Transform t = new GameObject(name).transform;
        t.parent = parent;
        t.localPosition = localPosition;
        return t;
    }

    public static GameObject Box(string name, Transform parent, Vector3 localPosition, Vector3 size, bool trigger)
    {
        GameObject go = Child(name, parent, localPosition).gameObject;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    // A prefab: built under an inactive holder, so it never runs itself.
    public static GameObject Prefab(string name, params Type[] types)
    {
        GameObject holder = new GameObject(name + " holder");
        holder.SetActive(false);
        GameObject prefab = new GameObject(name, types);
        prefab.transform.parent = holder.transform;
        return prefab;
    }

    public T Node<T>(Transform parent, string name) where T : MissionNode
    {
        T node = new GameObject(name).AddComponent<T>();
        // A null parent puts the node directly under the mission root.
        node.transform.parent = parent == null ? root.transform : parent;
        // The GameObject and the node share a name; mission tests read completion from the
        // GameObject name.
        node.nodeName = name;
        return node;
    }

    // A task's pad: its center trigger (tall, so a hovering aircraft is in it) and the stop point.
    public static ParkArea Pad(Vector3 at, bool needLanded)
    {
        ParkArea pad = new GameObject("Pad").AddComponent<ParkArea>();
        pad.transform.position = at;
        // The trigger box is 10 high and raised by 5, so it covers heights 0 to 10 above the pad;
        // its 8 by 8 footprint is centred on the pad.
        pad.center = Box("Center", pad.transform, new Vector3(0, 5, 0), new Vector3(8, 10, 8), true).AddComponent<AreaTrigger>();
        // The stop point sits 4 units above the pad.
        pad.bestStopPosition = Child("Best", pad.transform, new Vector3(0, 4, 0));
        pad.needLanded = needLanded;
        return pad;
    }
}
