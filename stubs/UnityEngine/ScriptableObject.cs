// Stand-in for Unity's ScriptableObject (UnityEngine): a data object whose OnEnable runs when it is created.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            MethodInfo onEnable = Engine.Method(typeof(T), "OnEnable");
            if (onEnable != null) Engine.Invoke(instance, onEnable, null);
            return instance;
        }
    }
}
