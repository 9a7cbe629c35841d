using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Posts a notification by name: each observer of that name has its method of the same name
/// called, with the Notification where the method takes one.
/// </summary>
public class NotificationCenter
{
    public class Notification
    {
        public Component sender;
        public string name;
    }

    private static NotificationCenter defaultCenter;

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        if (!observers[name].Contains(observer))
        {
            observers[name].Add(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        // Destroyed observers compare equal to null and are dropped.
        list.RemoveAll(o => o == null);
        Notification note = new Notification { sender = sender, name = name };
        // A copy, so an observer may add observers while it is called.
        foreach (Component observer in list.ToArray())
        {
            MethodInfo method = observer.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(observer, method.GetParameters().Length == 1 ? new object[] { note } : null);
            }
        }
    }
}
