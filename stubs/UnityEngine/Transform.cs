// Stand-in for Unity's Transform and RectTransform (UnityEngine): the parent/child tree with local
// and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Space also has World; this stub has only Self, and both Rotate overloads ignore
    /// relativeTo and always turn about the local axes, which is what Unity does for Space.Self.
    /// </summary>
    public enum Space { Self }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }

        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }

        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// A transform with no parent gives 0 here, unlike Unity, which gives its index among the
        /// scene's root objects.
        /// </summary>
        public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.children.IndexOf(this); }

        /// <summary>
        /// Finds a child by name, or by a path such as "Body/Up".
        /// </summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform child in t.children)
                    if (child.name == part) { found = child; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public Transform FindChild(string n) { return Find(n); }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.m_Parent)
                if (t == p) return true;
            return false;
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (m_Parent != null) m_Parent.children.Remove(this);
            m_Parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (wasActive != gameObject.activeInHierarchy) Engine.Activate(gameObject, !wasActive);
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent == null ? local : m_Parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
            local = Quaternion.Inverse(m_LocalRotation) * (local - m_LocalPosition);
            return new Vector3(Div(local.x, m_LocalScale.x), Div(local.y, m_LocalScale.y), Div(local.z, m_LocalScale.z));
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers); }

        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, worldUp);
        }

        /// <summary>
        /// Puts another transform in this one's place: same object, tree links and pose.
        /// </summary>
        internal void ReplaceWith(Transform t)
        {
            t.m_GameObject = m_GameObject;
            t.m_Parent = m_Parent;
            t.children = children;
            t.m_LocalPosition = m_LocalPosition;
            t.m_LocalRotation = m_LocalRotation;
            t.m_LocalScale = m_LocalScale;
            if (m_Parent != null) m_Parent.children[m_Parent.children.IndexOf(this)] = t;
            foreach (Transform child in children) child.m_Parent = t;
            m_GameObject.components[0] = t;
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField]
        Vector2 m_SizeDelta = new Vector2(100f, 100f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

        /// <summary>
        /// This rect comes only from sizeDelta and pivot; Unity also widens it by the anchor spread
        /// times the parent's size, and this stub has no anchors.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * m_SizeDelta.x, -pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); } }
    }
}
