/*
 * Checks that an EasyPrefabNode records its child tree into nodeList with GetNowData and rebuilds
 * it with LoadAsset, and that EasyPrefabExData writes registered values back into fields.
 * RegisterStep must run before Step or LoadAsset, because both find the "Step" resource by name.
 * Each test builds a hierarchy, saves it, reloads it, then inspects the result by child index.
 */
using UnityEngine;
using Xunit;

public class LevelSaveTests : EngineTest
{
    /// <summary>
    /// Field names match the keys the ExData test registers, so a value reaches a field only
    /// through its name; b, f, i and s are expected to be filled, while v and d keep their
    /// defaults.
    /// </summary>
    public class Settings : EasyPrefabExData
    {
        public bool b;
        public float f;
        public int i;
        public string s;
        public Vector3 v;
        public double d;
    }

    // A mission step as the level's Resources hold it: a saved node under its asset name.
    static void RegisterStep()
    {
        // The asset sits under an inactive holder, so its components do not run while it serves
        // only as a resource.
        GameObject holder = new GameObject("holder");
        holder.SetActive(false);
        GameObject asset = new GameObject("Step", typeof(EasyPrefabNode), typeof(MissionNode));
        asset.transform.parent = holder.transform;
        // The asset name equals the resource key, which lets LoadAsset find it again for a saved
        // node that has no prefab.
        asset.GetComponent<EasyPrefabNode>().assetName = "Step";
        Engine.RegisterResource("Step", asset);
    }

    static MissionNode Step(Transform parent, string name)
    {
        // Each step is cloned from the registered resource, so it carries an EasyPrefabNode with
        // that asset name; the name goes on both the GameObject and the MissionNode so either can
        // be checked after a reload.
        GameObject go = (GameObject)Object.Instantiate(Resources.Load("Step"));
        go.name = name;
        go.transform.parent = parent;
        go.GetComponent<MissionNode>().nodeName = name;
        return go.GetComponent<MissionNode>();
    }

    [Fact]
    public void SavedLevel_RebuildsItsMissionTreeFromAssetNames_AndRuns()
    {
        RegisterStep();
        EasyPrefabNode level = new GameObject("level", typeof(EasyPrefabNode)).GetComponent<EasyPrefabNode>();
        MissionNode rescue = Step(level.transform, "rescue");
        rescue.isParent = true;
        rescue.transform.localPosition = new Vector3(1, 2, 3);
        rescue.transform.localScale = new Vector3(2, 2, 2);
        MissionNode land = Step(rescue.transform, "land");
        land.jumpType = MissionNode.JumpType.JUMP;
        land.JumpTo = 2;
        Step(rescue.transform, "hook").jumpType = MissionNode.JumpType.BACK;
        MissionNode drop = Step(rescue.transform, "drop");
        // With CreatBySelf set on drop, the test expects drop's own child to be left out of the
        // save: nodeList holds only four entries, and the rebuilt drop has no children.
        drop.GetComponent<EasyPrefabNode>().CreatBySelf = true;
        Step(drop.transform, "made by drop");
        // Ground has no EasyPrefabNode and is expected to stay out of nodeList; after LoadAsset it
        // stays as child 0, with the rebuilt rescue after it.
        new GameObject("ground").transform.parent = level.transform;
        // One frame lets the new components start before the tree is saved.
        Engine.Frame(0.02f);

        level.GetNowData();
        // The depth list is rescue at 0, then land, hook and drop at 1.
        Assert.Equal(new[] { 0, 1, 1, 1 }, level.nodeList.ConvertAll(n => n.depth));
        // No prefab is recorded, so the reload has to go through the asset names.
        Assert.All(level.nodeList, n => Assert.Null(n.prefab));
        level.LoadAsset();
        Engine.Frame(0.02f);

        // Two children means the original rescue is gone and only the rebuilt one sits beside the
        // ground.
        Assert.Equal(2, level.transform.childCount);
        Assert.Equal("ground", level.transform.GetChild(0).name);
        Transform rebuilt = level.transform.GetChild(1);
        Assert.Equal("rescue", rebuilt.name);
        Assert.Equal(new Vector3(1, 2, 3), rebuilt.localPosition);
        Assert.Equal(new Vector3(2, 2, 2), rebuilt.localScale);
        Assert.Equal(new[] { "land", "hook", "drop" }, new[] { rebuilt.GetChild(0).name, rebuilt.GetChild(1).name, rebuilt.GetChild(2).name });
        Assert.Equal(0, rebuilt.GetChild(2).childCount);
        Assert.Equal(MissionNode.JumpType.BACK, rebuilt.GetChild(1).GetComponent<MissionNode>().jumpType);

        // land jumps over hook to drop, as saved.
        rebuilt.GetComponent<MissionNode>().MissionStart();
        // JumpTo counts siblings from 0, so land's 2 names drop (land 0, hook 1, drop 2).
        // Completing land should start drop and leave hook inactive.
        rebuilt.GetChild(0).GetComponent<MissionNode>().MissionComplete();
        Assert.False(rebuilt.GetChild(1).GetComponent<MissionNode>().isActive);
        Assert.True(rebuilt.GetChild(2).GetComponent<MissionNode>().isActive);

        // Saved again while it runs, each node keeps its own name.
        level.GetNowData();
        // Each saved node carries its MissionNode's nodeName in exData, and the expected values
        // match the names given at creation.
        Assert.Equal(new[] { "rescue", "land", "hook", "drop" }, level.nodeList.ConvertAll(n => n.exData.Find(d => d.Name == "nodeName").value));
    }

    [Fact]
    public void ExData_RestoresOnlyBoolFloatIntAndStringFields()
    {
        Settings saved = new GameObject("a", typeof(Settings)).GetComponent<Settings>();
        saved.RegisterValue(true, "b");
        saved.RegisterValue(2.5f, "f");
        saved.RegisterValue(7, "i");
        saved.RegisterValue("x", "s");
        saved.RegisterValue(new Vector3(1, 2, 3), "v");
        saved.RegisterValue(1.5, "d");
        // No field has this key; SetExData is expected to pass over it, and the other asserts
        // still hold.
        saved.RegisterValue(4, "missing");
        Settings loaded = new GameObject("b", typeof(Settings)).GetComponent<Settings>();

        loaded.SetExData(saved.dataList);

        Assert.True(loaded.b);
        Assert.Equal(2.5f, loaded.f);
        Assert.Equal(7, loaded.i);
        Assert.Equal("x", loaded.s);
        // The Vector3 and double were registered but are expected to stay at their defaults.
        Assert.Equal(Vector3.zero, loaded.v);
        Assert.Equal(0, loaded.d);
    }

    [Fact]
    public void LoadAsset_PrefersTheNodesPrefabToItsAssetName()
    {
        // The node data names the "Step" resource but also holds a Crate prefab. The clone's name
        // and the absence of a MissionNode show which one LoadAsset used.
        RegisterStep();
        GameObject holder = new GameObject("holder");
        holder.SetActive(false);
        GameObject prefab = new GameObject("Crate", typeof(EasyPrefabNode));
        prefab.transform.parent = holder.transform;
        EasyPrefabNode level = new GameObject("level", typeof(EasyPrefabNode)).GetComponent<EasyPrefabNode>();
        // Scale is given explicitly because a default Vector3 is zero, and the rebuild test shows
        // that the saved scale is applied to the clone.
        level.nodeList.Add(new EasyPrefabNodeData { name = "Step", prefab = prefab, scale = Vector3.one });

        level.LoadAsset();

        Assert.Equal("Crate(Clone)", level.transform.GetChild(0).name);
        Assert.Null(level.transform.GetChild(0).GetComponent<MissionNode>());
    }
}
