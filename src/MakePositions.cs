/*
 * Scatters waypoint objects around this object, moves them or this object onto ground found by
 * vertical raycasts against layer, and spawns NPC prefabs on distinct waypoints. The context-menu
 * commands create, ground, hide and clear the points, while Start spawns NPCs only when isFlyNpc
 * is set. Spawned instances are kept in npcs so that setFlyStartAi and setStartAI can later set
 * their isStartAI and state, and every spawned NPC receives the same positions list as its
 * wantPositions.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakePositions : MonoBehaviour
{
    /// <summary>
    /// 游戏中随机此区域生成npc的个数
    /// </summary>
    [Header("游戏中随机此区域生成npc的个数", order = 2)]
    [Header("-----------------------------------------------", order = 1)]
    public int npsNum = 1;
    /// <summary>
    /// 此位置生成的是否是飞行的npc，如果是飞行npc那么AI的触发范围和逻辑会发生变化
    /// </summary>
    [Header("-----------------------------------------------", order = 1)]
    [Header("此位置生成的是否是飞行的npc，如果是飞行npc那么AI的触发范围和逻辑会发生变化", order = 2)]
    [Header("飞行动物生成随机点的范围调大，它不会因为玩家到附近才会触发，而是第一次生成一直寻路", order = 3)]
    public bool isFlyNpc;
    /// <summary>
    /// 随机位置预设体
    /// </summary>
    public GameObject randomPosition;

    /// <summary>
    /// 生成随机点的个数
    /// </summary>
    [Header("生成随机点的个数", order = 2)]
    [Header("-----------------------------------------------", order = 1)]
    public int num;


    /// <summary>
    /// 生成随机点的范围
    /// </summary>
    [Header("生成随机点的范围", order = 2)]
    [Header("-----------------------------------------------", order = 1)]
    public float region;


    /// <summary>
    /// 保存所有的point
    /// </summary>
    public List<Transform> positions;

    /// <summary>
    /// 物体所依附的层
    /// </summary>
    public LayerMask layer;

    /// <summary>
    /// Holds only the instances made by setRandomDinosaur, not the NPCS prefabs.
    /// </summary>
    private List<GameObject> npcs = new List<GameObject>();

    public List<GameObject> NPCS;

    public bool hasCreate;
    // Use this for initialization

    void Start()
    {
        // Flying NPCs are spawned at Start and immediately set to run with isStartAI false.
        if (isFlyNpc)
        {
            setRandomDinosaur();
            setFlyStartAi();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    [ContextMenu("使自己贴近地面")]
    public void setSelfOnTerrain()
    {
        // Casts down up to 100 units first and, on a miss, up the same distance, so an object
        // lying below the ground is lifted too; the result sits 0.5 above the hit point.
        RaycastHit hit;
        Ray ray = new Ray(transform.position, new Vector3(0, -1F, 0));
        bool isFlag = Physics.Raycast(ray, out hit, 100f, layer);
        if (isFlag)
        {
            transform.position = new Vector3(hit.point.x, hit.point.y + 0.5f, hit.point.z);
        }
        else
        {
            Ray ray2 = new Ray(transform.position, new Vector3(0, 1F, 0));
            RaycastHit hit2;
            bool isFlag2 = Physics.Raycast(ray2, out hit2, 100F, layer);
            if (isFlag2)
            {
                transform.position = new Vector3(hit2.point.x, hit2.point.y + 0.5f, hit2.point.z);
            }
            else
            {
                Debug.LogError("生成物体错误！！！");
            }
        }
    }
    /// <summary>
    /// 生成位置点 
    /// </summary>
    [ContextMenu("生成随机位置点")]
    public void makePositions()
    {
        for (int i = 0; i < num; i++)
        {
            GameObject go = Instantiate(randomPosition);
            // Offsets are uniform in [-region, region] on x and z, so region 10 gives a 20 by 20
            // square; y keeps this object's height until setOnterrain runs.
            float x = Random.Range(-region, region);
            float z = Random.Range(-region, region);
            go.transform.position = new Vector3(this.transform.position.x + x, this.transform.position.y, this.transform.position.z + z);
            go.transform.parent = this.transform;
            positions.Add(go.transform);
        }
    }

    [ContextMenu("使所有随机位置贴近地面")]
    public void setOnterrain()
    {
        // Counts to num, not positions.Count, so positions must hold at least num entries, each
        // with an OnTerrain component.
        for (int i = 0; i < num; i++)
        {
            positions[i].GetComponent<OnTerrain>().setOnTerrain();
        }
    }




    /// <summary>
    /// 清空随机点
    /// </summary>
    [ContextMenu("清空随机点")]
    public void clearPositions()
    {
        for (int i = 0; i < positions.Count; i++)
        {
            // DestroyImmediate lets this run from the context menu in edit mode.
            DestroyImmediate(positions[i].gameObject);
        }

        positions.Clear();
    }

    [ContextMenu("隐藏所有点")]
    public void hideAllPoints()
    {

        for (int i = 0; i < num; i++)
        {
            positions[i].GetComponent<MeshRenderer>().enabled = false;
        }
        // This object also needs a MeshRenderer.
        this.transform.GetComponent<MeshRenderer>().enabled = false;
    }

    public void setRandomDinosaur()
    {
        //事先拷贝一份所有目标点
        List<Transform> templists = new List<Transform>();
        // A copy lets used points be removed without changing positions, which the NPCs keep.
        copyLists(templists, positions);
        for(int i =0;i<npsNum;i++)
        {
            GameObject go;
            if (isFlyNpc)
            {
                go = Instantiate(NPCS[8]);
            }
            else
            {
                //随机生成
                int random = UnityEngine.Random.Range(0, NPCS.Count - 1);
                go = Instantiate(NPCS[random]);
            }
            
            // Removing the chosen point below puts each NPC on a different point, so npsNum must
            // not exceed positions.Count.
            int random2 = UnityEngine.Random.Range(0, templists.Count);
            go.transform.position = new Vector3(templists[random2].transform.position.x, templists[random2].transform.position.y, templists[random2].transform.position.z);
            go.GetComponent<DinosaurAINpc>().wantPositions = positions;
            npcs.Add(go);
            templists.Remove(templists[random2]);
        }


        hasCreate = true;
    }

    public void copyLists(List<Transform> list1,List<Transform> list2)
    {
        for(int i =0;i<list2.Count;i++)
        {
            list1.Add(list2[i]);
        }
    }

    public void setFlyStartAi()
    {
        for (int i = 0; i < npcs.Count; i++)
        {
            npcs[i].GetComponent<DinosaurAINpc>().isStartAI = false;
            npcs[i].GetComponent<DinosaurAINpc>().state = DinosaurStates.run;
        }
    }
    /// <summary>
    /// Flying regions are skipped; state is set to run whatever isstart is.
    /// </summary>
    public void setStartAI(bool isstart)
    {
        if (!isFlyNpc)
        {
            for (int i = 0; i < npcs.Count; i++)
            {
                npcs[i].GetComponent<DinosaurAINpc>().isStartAI = isstart;
                npcs[i].GetComponent<DinosaurAINpc>().state = DinosaurStates.run;
            }
        }
    }
}
