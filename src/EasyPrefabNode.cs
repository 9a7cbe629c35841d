/*
 * Saves a hierarchy of EasyPrefabNode children as a flat, depth-tagged list and rebuilds it later.
 * GetNowData walks the children into an EasyPrefabNodeDataTree. TreeDataToUseData then flattens
 * that tree depth-first into nodeList, recording each entry's depth. LoadAsset removes existing
 * node children and instantiates each entry under the most recent object one level up, restoring
 * its local transform and its EasyPrefabExData values. The order of nodeList therefore matters,
 * because a parent must come before its children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class EasyPrefabNodeData
{
    public string name;
    public Vector3 position;
    public Vector3 angle;
    public Vector3 scale;
    public int depth;
    public GameObject prefab;
    public List<EasyPrefabsStringData> exData;
    /// <summary>
    /// TreeDataToUseData sets this for the first entry of each sibling group; LoadAsset never reads
    /// it.
    /// </summary>
    public bool isFirsrOfChild;
}

public class EasyPrefabNodeDataTree
{
    public string name;
    public Vector3 position;
    public Vector3 angle;
    public Vector3 scale;
    public GameObject prefab;
    public List<EasyPrefabsStringData> exData;
    public List<EasyPrefabNodeDataTree> list = new List<EasyPrefabNodeDataTree>();
}

public class EasyPrefabNode : MonoBehaviour
{

    /// <summary>
    /// When set on a child, GetNowData records that child but none of its descendants.
    /// </summary>
    public bool CreatBySelf;
    /// <summary>
    /// Saved as the entry name, which LoadAsset passes to Resources.Load when the entry has no
    /// prefab.
    /// </summary>
    public string assetName = string.Empty;
    public bool AutoCreat;
    public string tag1 = string.Empty, tag2 = string.Empty, tag3 = string.Empty;
    public List<EasyPrefabNodeData> nodeList = new List<EasyPrefabNodeData>();

    private void Start()
    {
        if (AutoCreat)
            LoadAsset();
    }

    public void LoadAsset()
    {
        CleanNodes();
        // transformList[d] is the parent for an entry at depth d. Index 0 is this object, and each
        // new object becomes the parent for depth d+1. For example, with depths 0,1,1,0, both
        // depth-1 entries go under the first object and the last entry goes under this object.
        List<Transform> transformList = new List<Transform>();
        transformList.Add(transform);
        int depth = 0;
        for (int i = 0; i < nodeList.Count; i++)
        {
            depth = nodeList[i].depth;
            // Saved entries never get a prefab set, so rebuilding from GetNowData always loads by
            // name from Resources.
            GameObject obi = (GameObject)Instantiate(nodeList[i].prefab != null ? nodeList[i].prefab : Resources.Load(nodeList[i].name));
            obi.transform.parent = transformList[depth];
            obi.transform.localPosition = nodeList[i].position;
            obi.transform.localEulerAngles = nodeList[i].angle;
            obi.transform.localScale = nodeList[i].scale;
            if (obi.GetComponent<EasyPrefabExData>() != null)
            {
                obi.GetComponent<EasyPrefabExData>().SetExData(nodeList[i].exData);
            }
            // Replacing the slot makes later entries at depth+1 attach to this newest object
            // rather than an earlier sibling.
            if (transformList.Count <= depth + 1)
            {
                transformList.Add(obi.transform);
            }
            else
            {
                transformList[depth + 1] = obi.transform;
            }

        }
    }

    /// <summary>
    /// Only direct children carrying EasyPrefabNode are recorded; other children and everything
    /// under them are ignored. GetExData refreshes each child's dataList, and that list object is
    /// stored by reference.
    /// </summary>
    public void GetNowData()
    {
        List<EasyPrefabNodeDataTree> tree = new List<EasyPrefabNodeDataTree>();
        for (int i = 0; i < transform.childCount; i++)
        {
            EasyPrefabNodeDataTree data = new EasyPrefabNodeDataTree();
            var obj = transform.GetChild(i);
            if (obj.GetComponent<EasyPrefabNode>() != null)
            {
                data.name = obj.GetComponent<EasyPrefabNode>().assetName;
                data.position = obj.localPosition;
                data.angle = obj.localEulerAngles;
                data.scale = obj.localScale;
                if (obj.GetComponent<EasyPrefabExData>() != null)
                {
                    obj.GetComponent<EasyPrefabExData>().GetExData();
                    data.exData = obj.GetComponent<EasyPrefabExData>().dataList;
                }
                if (!obj.GetComponent<EasyPrefabNode>().CreatBySelf)
                {
                    ReadFromTransfrom(obj, data);
                }
                tree.Add(data);
            }
        }
        // nodeList is replaced rather than appended, so each save holds only the current
        // hierarchy.
        nodeList = new List<EasyPrefabNodeData>();
        TreeDataToUseData(tree, 0);
    }

    void ReadFromTransfrom(Transform tram, EasyPrefabNodeDataTree parentNode)
    {
        for (int i = 0; i < tram.childCount; i++)
        {
            EasyPrefabNodeDataTree data = new EasyPrefabNodeDataTree();
            var obj = tram.GetChild(i);
            if (obj.GetComponent<EasyPrefabNode>() != null)
            {
                data.name = obj.GetComponent<EasyPrefabNode>().assetName;
                data.position = obj.localPosition;
                data.angle = obj.localEulerAngles;
                data.scale = obj.localScale;
                if (obj.GetComponent<EasyPrefabExData>() != null)
                {
                    obj.GetComponent<EasyPrefabExData>().GetExData();
                    data.exData = obj.GetComponent<EasyPrefabExData>().dataList;
                }
                if (!obj.GetComponent<EasyPrefabNode>().CreatBySelf)
                {
                    ReadFromTransfrom(obj, data);
                }
                parentNode.list.Add(data);
            }
        }
        return;
    }

    /// <summary>
    /// Pre-order traversal: each node is added before its subtree, which is tagged with depth one
    /// higher. This is the order LoadAsset needs to find parents.
    /// </summary>
    void TreeDataToUseData(List<EasyPrefabNodeDataTree> _list, int _depth)
    {
        for (int i = 0; i < _list.Count; i++)
        {
            EasyPrefabNodeData data = new EasyPrefabNodeData();
            data.name = _list[i].name;
            data.position = _list[i].position;
            data.angle = _list[i].angle;
            data.scale = _list[i].scale;
            data.prefab = _list[i].prefab;
            data.depth = _depth;
            data.exData = _list[i].exData;
            if (i == 0) data.isFirsrOfChild = true;
            nodeList.Add(data);
            TreeDataToUseData(_list[i].list, _depth + 1);
        }
        return;
    }

    public void CleanNodes()
    {
        // Children are gathered into an array first, so the destroy loop does not index the live
        // child list.
        Transform[] trams = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            trams[i] = transform.GetChild(i);
        }
        for (int i = 0; i < trams.Length; i++)
        {
            Transform tran = trams[i];
            if (tran.GetComponent<EasyPrefabNode>() != null)
            {
                GameObject.Destroy(tran.gameObject);
            }
        }
    }

    /// <summary>
    /// Copies the object name into assetName, which becomes the Resources path when loading.
    /// </summary>
    public void FreashAssetName()
    {
        assetName = gameObject.name;
    }
}
