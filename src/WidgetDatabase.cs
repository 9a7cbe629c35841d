/*
 * Keeps widget entries as a serialized list inside a ScriptableObject asset. Entries can be added,
 * removed, read by index, counted and sorted by the text of their Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WidgetDatabase : ScriptableObject
{
    [SerializeField]
    List<WidgetData> database;

    void OnEnable()
    {
        // Creates the list when the asset loads without one, so Add and COUNT work on a fresh
        // asset.
        if (database == null)
            database = new List<WidgetData>();
    }

    public void Add(WidgetData data)
    {
        database.Add(data);
    }

    public void Remove(WidgetData data)
    {
        database.Remove(data);
    }

    public void RemoveAt(int index)
    {
        database.RemoveAt(index);
    }

    public int COUNT
    {
        get
        {
            return database.Count;
        }
    }

    public WidgetData GameUI(int index)
    {
        return database.ElementAt(index);
    }

    public void SortAlphabeticallyAtoZ()
    {
        database.Sort(
            (WidgetData x, WidgetData y) =>
            {
                // String.Compare here is culture-sensitive, so the order follows the current
                // culture's rules for the Id text.
                return String.Compare(x.Id.ToString(), y.Id.ToString());
            });
    }

    public List<WidgetData> GetDatabase()
    {
        return database;
    }

}
