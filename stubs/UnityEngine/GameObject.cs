// Stand-in for Unity's GameObject (UnityEngine): components, activation and the scene searches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            m_Name = name;
            Attach(new Transform(), false);
            Engine.gameObjects.Add(this);
            foreach (Type type in components) AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return m_Active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value || destroyed) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (was != activeInHierarchy) Engine.Activate(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (!(transform is RectTransform)) transform.ReplaceWith(new RectTransform());
                return transform;
            }
            return Attach((Component)Activator.CreateInstance(type, true), true);
        }

        internal Component Attach(Component c, bool awake)
        {
            c.m_GameObject = this;
            components.Add(c);
            if (c is MonoBehaviour) Engine.scripts.Add((MonoBehaviour)c);
            if (awake && activeInHierarchy && c is MonoBehaviour) Engine.Wake((MonoBehaviour)c, true);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components)
                if (!c.destroyed && c is T) list.Add((T)(object)c);
            foreach (Transform child in t.children) Collect(child, includeInactive, list);
        }

        /// <summary>
        /// Calls the method on every MonoBehaviour here, with the value where the method takes one;
        /// logs an error when nothing receives it, as Unity does.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) received |= Engine.Call((MonoBehaviour)c, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Engine-side message (physics): only active, enabled behaviours receive it.
        /// </summary>
        internal void Message(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.isActiveAndEnabled) Engine.Call(mb, methodName, value);
            }
        }

        /// <summary>
        /// Only the whole name is compared here, unlike Unity, which also accepts a slash-separated
        /// path such as "Parent/Child".
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.gameObjects)
                if (go.m_Name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.gameObjects)
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }
}
