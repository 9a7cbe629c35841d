// Stand-in for Unity's Bounds (UnityEngine): the type only.
namespace UnityEngine
{
    public struct Bounds { }
}
