// Stand-in for Unity's Object (UnityEngine): names, destruction with Unity's null semantics,
// Instantiate copying a hierarchy the way Unity's serializer does, and the scene searches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        internal string m_Name = string.Empty;

        public string name
        {
            get { return this is Component ? ((Component)this).gameObject.m_Name : m_Name; }
            set { if (this is Component) ((Component)this).gameObject.m_Name = value; else m_Name = value; }
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && this == null; }

        public override int GetHashCode() { return id; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull == bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null) Engine.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null) Engine.DestroyNow(obj, true);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Find(type)) return o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Find(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }

        static IEnumerable<Object> Find(Type type)
        {
            foreach (GameObject go in Engine.gameObjects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, null, position, rotation, true);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Clone(original, parent, Vector3.zero, Quaternion.identity, false);
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, null, Vector3.zero, Quaternion.identity, false);
        }

        /// <summary>
        /// A GameObject or component is copied with its children and components; assets are copied
        /// member by member.
        /// </summary>
        static Object Clone(Object original, Transform parent, Vector3 position, Quaternion rotation, bool placed)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
            if (source == null)
            {
                // A non-scene object is copied shallowly here, so reference fields such as lists
                // stay shared with the original. Unity copies through serialization, which makes
                // separate copies of them.
                Object asset = (Object)original.MemberwiseClone();
                asset.id = ++nextId;
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.building++;
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
            Engine.building--;
            Transform t = copy.transform;
            if (parent != null)
            {
                t.SetParent(parent, false);
            }
            else
            {
                t.localPosition = placed ? position : source.transform.position;
                t.localRotation = placed ? rotation : source.transform.rotation;
            }
            Engine.Activate(copy, copy.activeInHierarchy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.m_Name);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.m_Active = source.m_Active;
            Transform st = source.transform;
            if (st is RectTransform) copy.AddComponent<RectTransform>();
            copy.transform.localPosition = st.localPosition;
            copy.transform.localRotation = st.localRotation;
            copy.transform.localScale = st.localScale;
            map[st] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true), false);
            }
            foreach (Transform child in st.children.ToArray())
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                    object value;
                    if (CopyValue(f.GetValue(source), f.FieldType, map, depth, out value)) f.SetValue(target, value);
                }
            }
        }

        /// <summary>
        /// Unity's serializer keeps plain values, object references (re-pointed into the copy),
        /// arrays and lists of them, and [Serializable] classes; anything else is left as the new
        /// instance has it.
        /// </summary>
        static bool CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            if (typeof(Delegate).IsAssignableFrom(type) || depth > 7) return false;
            if (type.IsValueType || type == typeof(string)) return true;
            if (value == null) return true;
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object mapped;
                if (map.TryGetValue((Object)value, out mapped)) result = mapped;
                return true;
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                Array source = (Array)value;
                Array array = Array.CreateInstance(element, source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object item;
                    if (!CopyValue(source.GetValue(i), element, map, depth + 1, out item)) return false;
                    array.SetValue(item, i);
                }
                result = array;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object entry in (IList)value)
                {
                    object item;
                    if (!CopyValue(entry, element, map, depth + 1, out item)) return false;
                    list.Add(item);
                }
                result = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !type.IsInterface && type.GetConstructor(Type.EmptyTypes) != null)
            {
                result = Activator.CreateInstance(type);
                CopyFields(value, result, value.GetType(), map, depth + 1);
                return true;
            }
            return false;
        }
    }
}
