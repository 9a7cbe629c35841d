// Stand-in for Unity's inspector and serialization attributes (UnityEngine): markers only, except
// SerializeField, which Instantiate reads.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public int order;

        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
