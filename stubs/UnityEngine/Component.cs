// Stand-in for Unity's Component, Behaviour and MonoBehaviour (UnityEngine): the scripting base
// classes with Invoke timers and coroutines, run by the Engine loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool awoken;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName, object value = null) { m_GameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && awoken && !destroyed && gameObject.activeInHierarchy) Engine.Call(mb, value ? "OnEnable" : "OnDisable", null);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Timer> invokes = new List<Timer>();
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal class Timer
        {
            public string method;
            public float due;
            public float repeat = -1f;
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new Timer { method = methodName, due = Time.time + time });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Timer { method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName) { invokes.RemoveAll(t => t.method == methodName); }

        /// <summary>
        /// Runs the routine at once up to its first yield, as Unity does.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this };
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// A running routine: yield null resumes the next frame after Update, WaitForSeconds after that
    /// much game time, WaitForEndOfFrame at the end of the frame, a Coroutine when it ends.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal int frame;
        internal float due;
        internal bool endOfFrame;
        internal Coroutine inner;

        internal bool Ready(bool atEndOfFrame)
        {
            if (done || atEndOfFrame != endOfFrame) return false;
            if (inner != null) return inner.done;
            return Time.frameCount > frame && Time.time >= due;
        }

        internal void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                owner.coroutines.Remove(this);
                return;
            }
            object y = routine.Current;
            endOfFrame = y is WaitForEndOfFrame;
            frame = endOfFrame && !Engine.inEndOfFrame ? Time.frameCount - 1 : Time.frameCount;
            due = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0f;
            inner = y as Coroutine;
        }
    }
}
