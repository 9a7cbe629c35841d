/*
 * Runs a tree of mission steps held as GameObject children. MissionStart marks a node active and
 * starts its first child, or all children when parallel. MissionComplete marks the node done, can
 * complete its parent, and then uses MissionJump to start the next sibling, the previous one, or
 * one at an index. The object name shows the state through a suffix on nodeName. Settings are
 * saved and restored through GetExData and SetExData for EasyPrefabNode.
 */
using UnityEngine;
public class MissionNode : EasyPrefabExData
{
    public string nodeName = string.Empty;
    public bool useJump = true;

    [Header("是否为父节点")]
    public bool isParent;//是否为父节点
    [Header("是否为并行")]
    public bool isParallel;//是否为并行
    [Header("是否自动完成")]
    public bool isAutoComplete;//是否自动完成
    [Header("完成时完成父节点")]
    public bool isCompleteParent;//完成时完成父节点
    public enum JumpType { NEXT, BACK, JUMP }
    public bool isActive;

    public JumpType jumpType;
    /// <summary>
    /// Sibling index started by a JUMP; when it is not below the parent's child count, nothing
    /// starts.
    /// </summary>
    public int JumpTo;

    void Start()
    {
        MissionInit();
    }
    public override void GetExData()
    {
        base.GetExData();
        // jumpType is saved under its enum name with type MissionNode+JumpType, which the base
        // SetExData ignores; the override restores it.
        RegisterValue<JumpType>(jumpType, "jumpType");
        RegisterValue<int>(JumpTo,"JumpTo");
        RegisterValue<bool>(isParent, "isParent");
        RegisterValue<bool>(isParallel, "isParallel");
        RegisterValue<bool>(isAutoComplete, "isAutoComplete");
        RegisterValue<bool>(isCompleteParent, "isCompleteParent");
        // nodeName is taken from the object name just before saving, so a rebuilt node gets its
        // name back; a started or finished node keeps nodeName, not its decorated name.
        if (name != nodeName + "--Running..." && name != nodeName + "--Done")
            nodeName = gameObject.name;
        RegisterValue<string>(nodeName, "nodeName");
        RegisterValue<bool>(useJump, "useJump");
    }
    public override void SetExData(System.Collections.Generic.List<EasyPrefabsStringData> list)
    {
        // The base call sets the bool, int and string fields, including nodeName. The loops then
        // rename the object and parse jumpType.
        base.SetExData(list);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Name == "nodeName")
            {
                gameObject.name = list[i].value;
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Name == "jumpType")
            {

                // A value matching none of the three names leaves jumpType as it was.
                if (list[i].value == JumpType.BACK.ToString())
                {
                    jumpType = JumpType.BACK;
                }
                if (list[i].value == JumpType.JUMP.ToString())
                {
                    jumpType = JumpType.JUMP;
                }
                if (list[i].value == JumpType.NEXT.ToString())
                {
                    jumpType = JumpType.NEXT;
                }
            }
        }
    }

    public virtual void MissionInit()
    { 
        // Drops any Running or Done suffix left on the name.
        name = nodeName;
    }
    public virtual void MissionStart()
    {
        isActive = true;
        name = nodeName+"--Running...";
        // A sequential parent starts only its first child; later children start as each one
        // completes with a NEXT jump. If the first child lacks MissionNode, none start.
        if (isParent)
        {
            if (!isParallel)
            {
                if (transform.childCount > 0)
                {
                    Transform child = transform.GetChild(0);
                    if (child.GetComponent<MissionNode>() != null)//检测类型 剔除类型
                    {
                        child.GetComponent<MissionNode>().MissionStart();
                    }
                }
            }
            else
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    Transform child = transform.GetChild(i);
                    if (child.GetComponent<MissionNode>() != null)
                    {
                        child.GetComponent<MissionNode>().MissionStart();
                    }
                }
            }
        }
        // An auto-complete node finishes inside this call, after starting its children, so its
        // jump also runs at once.
        if (isAutoComplete)
        {
            MissionComplete();
        }
    }
   

    public virtual void MissionComplete()
    { 
        name = nodeName + "--Done";
        isActive = false;
        // The parent completes and jumps before this node's own jump runs. If every level sets
        // isCompleteParent, completion climbs to the top.
        if (isCompleteParent)
        {
            if (transform.parent.GetComponent<MissionNode>()!=null)//检测类型 剔除类型
            {
                transform.parent.GetComponent<MissionNode>().MissionComplete();
            }
        }
      
        // A node with no parent has no siblings to jump to.
        if(useJump && transform.parent != null)
        MissionJump();
    }

    /// <summary>
    /// Each rule checks that the sibling exists before GetChild. For example, as child 2 of 4, NEXT
    /// starts child 3, BACK starts child 1, and JUMP with JumpTo 4 starts nothing. A sibling
    /// without MissionNode is skipped and no other sibling is tried.
    /// </summary>
    public void MissionJump()
    {
        if (jumpType == JumpType.NEXT && transform.parent.childCount > transform.GetSiblingIndex() + 1)
        {
            Transform child = transform.parent.GetChild(transform.GetSiblingIndex() + 1);
            if (child.GetComponent<MissionNode>() != null)//检测类型 剔除类型
            {
                child.GetComponent<MissionNode>().MissionStart();
            }
        }
        if (jumpType == JumpType.BACK && transform.GetSiblingIndex() >0)
        {
            Transform child = transform.parent.GetChild(transform.GetSiblingIndex() - 1);
            if (child.GetComponent<MissionNode>() != null)//检测类型 剔除类型
            {
                child.GetComponent<MissionNode>().MissionStart();
            }
        }
        if (jumpType == JumpType.JUMP && transform.parent.childCount >JumpTo)
        {
            Transform child = transform.parent.GetChild(JumpTo);
            if (child.GetComponent<MissionNode>() != null)//检测类型 剔除类型
            {
                child.GetComponent<MissionNode>().MissionStart();
            }
        }
        
    }
}
