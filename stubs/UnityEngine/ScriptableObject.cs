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
            for (Type type = typeof(T); type != null; type = type.BaseType)
            {
                MethodInfo onEnable = type.GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (onEnable != null)
                {
                    onEnable.Invoke(instance, null);
                    break;
                }
            }
            return instance;
        }
    }
}
