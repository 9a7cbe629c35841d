/*
 * Stores a component's fields as name, type-name and text entries, so they can be saved and later
 * written back. Subclasses override GetExData to call the base, which clears the list, and then
 * call RegisterValue for each field. SetExData parses each entry by its type name and assigns the
 * public field of the same name by reflection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class EasyPrefabsStringData
{
    public string Name;
    public string type;
    public string value;

}

public class EasyPrefabExData : MonoBehaviour {

    [HideInInspector]
    public List<EasyPrefabsStringData> dataList = new List<EasyPrefabsStringData>();
    //获取值  首先进行组件的 数据收集判断
    public virtual void GetExData()
    {
        dataList.Clear();
    }

    public virtual void SetExData(List<EasyPrefabsStringData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Only Boolean, Single, Int32 and String entries are applied. Other types, such as
            // enums, and names with no matching public field are skipped. Text that fails to parse
            // throws.
            if (list[i].type== "System.Boolean" && GetType().GetField(list[i].Name) != null)
            {
                GetType().GetField(list[i].Name).SetValue(this,bool.Parse(list[i].value));
            }
            if (list[i].type == "System.Single" && GetType().GetField(list[i].Name) != null)
            {
                GetType().GetField(list[i].Name).SetValue(this, float.Parse(list[i].value));
            }
            if (list[i].type == "System.Int32" && GetType().GetField(list[i].Name) != null)
            {
                GetType().GetField(list[i].Name).SetValue(this, int.Parse(list[i].value));
            }
            if (list[i].type == "System.String" && GetType().GetField(list[i].Name) != null)
            {
                GetType().GetField(list[i].Name).SetValue(this, list[i].value);
            }
        }
    }

    public void RegisterValue<T>(T addValue,string variable)
    {
        EasyPrefabsStringData data = new EasyPrefabsStringData();
        data.Name = variable;
        // The runtime type's FullName, for example System.Int32 for an int, matches the names
        // SetExData checks.
        data.type = addValue.GetType().FullName;
        data.value = addValue.ToString();
        dataList.Add(data);
        return;
    }
}
