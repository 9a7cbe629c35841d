// Stand-in for the Unity player loop, host side: the program that stands where Unity would calls
// Engine.Frame / Run to play frames, Engine.SetAxis as the input device, and Engine.Reset between
// runs. Messages (Awake, Start, Update, ...) are found by name as Unity finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static int building;
        internal static bool inEndOfFrame;
        static double fixedTime;
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        /// <summary>
        /// Raised by Reset after the objects are cleared, so stand-ins can drop their static state.
        /// </summary>
        internal static event Action Resetting;

        public static void SetAxis(string name, float value) { axes[name] = value; }

        /// <summary>
        /// Plays the given seconds at 60 frames a second.
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60f);
            for (int i = 0; i < frames; i++) Frame(1f / 60f);
        }

        /// <summary>
        /// One frame: Start, fixed steps of FixedUpdate and physics, Update, Invoke timers and
        /// coroutines, LateUpdate, OnGUI, end-of-frame coroutines, then the pending destroys.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            float scaled = dt * Time.timeScale;
            Time.time += scaled;
            RunStarts();
            fixedTime += scaled;
            // Unlike Unity, which limits how far one frame advances by Time.maximumDeltaTime, this
            // loop has no cap: a long dt runs every fixed step it covers.
            while (fixedTime >= Time.fixedDeltaTime - 1e-5)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = scaled;
            RunStarts();
            Broadcast("Update");
            RunTimers();
            RunCoroutines(false);
            Broadcast("LateUpdate");
            Broadcast("OnGUI");
            inEndOfFrame = true;
            RunCoroutines(true);
            inEndOfFrame = false;
            for (int i = 0; i < pendingDestroys.Count; i++)
            {
                if (pendingDestroys[i].Value > Time.time) continue;
                Object o = pendingDestroys[i].Key;
                pendingDestroys.RemoveAt(i--);
                DestroyNow(o, true);
            }
        }

        /// <summary>
        /// Clears every object, the time, the axes and (through Resetting) the stand-ins' state.
        /// </summary>
        public static void Reset()
        {
            ClearObjects(false);
            pendingDestroys.Clear();
            axes.Clear();
            fixedTime = 0;
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            Application.loadedLevelName = string.Empty;
            if (Resetting != null) Resetting();
        }

        /// <summary>
        /// Removes every object; with messages (a scene change) behaviours get OnDisable and OnDestroy.
        /// </summary>
        internal static void ClearObjects(bool messages = true)
        {
            foreach (GameObject go in gameObjects.ToArray())
            {
                if (go.destroyed) continue;
                if (messages) { if (go.transform.parent == null) DestroyNow(go, true); continue; }
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            gameObjects.Clear();
            scripts.Clear();
        }

        static void RunStarts()
        {
            for (int i = 0; i < scripts.Count; i++)
            {
                MonoBehaviour mb = scripts[i];
                if (mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                MethodInfo m = Method(mb.GetType(), "Start");
                if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) mb.StartCoroutine((IEnumerator)Invoke(mb, m, null));
                else if (m != null) Invoke(mb, m, null);
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in scripts.ToArray())
                if (mb.started && mb.isActiveAndEnabled) Call(mb, message, null);
        }

        static void RunTimers()
        {
            foreach (MonoBehaviour mb in scripts.ToArray())
            {
                foreach (MonoBehaviour.Timer t in mb.invokes.ToArray())
                {
                    if (mb.destroyed || t.due > Time.time || !mb.invokes.Contains(t)) continue;
                    if (t.repeat > 0f) t.due += t.repeat; else mb.invokes.Remove(t);
                    if (!Call(mb, t.method, null)) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + t.method + " couldn't be called.");
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in scripts.ToArray())
            {
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                foreach (Coroutine c in mb.coroutines.ToArray())
                    if (c.Ready(endOfFrame)) c.Step();
            }
        }

        /// <summary>
        /// Runs Awake (once) and OnEnable for a behaviour that has become active.
        /// </summary>
        internal static void Wake(MonoBehaviour mb, bool enable)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (enable && mb.enabled && !mb.destroyed) Call(mb, "OnEnable", null);
        }

        /// <summary>
        /// Sends the activation messages below an object whose activeInHierarchy has changed.
        /// </summary>
        internal static void Activate(GameObject go, bool active)
        {
            if (building > 0 || go.activeInHierarchy != active) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (active) Wake(mb, true);
                else
                {
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.m_Active) Activate(child.gameObject, active);
        }

        internal static void DestroyNow(Object o, bool messages)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject, messages);
                foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c, messages);
                if (go.transform.m_Parent != null) go.transform.m_Parent.children.Remove(go.transform);
                go.transform.destroyed = true;
                go.destroyed = true;
                gameObjects.Remove(go);
                return;
            }
            Component comp = o as Component;
            if (comp is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb != null && messages && mb.awoken)
            {
                if (mb.isActiveAndEnabled) Call(mb, "OnDisable", null);
                Call(mb, "OnDestroy", null);
            }
            o.destroyed = true;
            if (comp != null) comp.gameObject.components.Remove(comp);
            if (mb != null) { scripts.Remove(mb); mb.invokes.Clear(); mb.StopAllCoroutines(); }
        }

        /// <summary>
        /// Calls the named method, private ones included, with the value where it takes one
        /// parameter; an exception is logged and the loop goes on. False when there is no method.
        /// </summary>
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return false;
            Invoke(mb, m, value);
            return true;
        }

        internal static object Invoke(object target, MethodInfo m, object value)
        {
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) { found = m; break; }
            methods[key] = found;
            return found;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        public static float GetAxis(string axisName)
        {
            float value;
            // An axis that was never set gives 0 here, unlike Unity, which throws for an axis that
            // is not set up.
            return Engine.axes.TryGetValue(axisName, out value) ? value : 0f;
        }
    }
}
