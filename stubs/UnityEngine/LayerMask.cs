// Stand-in for Unity's LayerMask (UnityEngine): a bit mask of layers, interchangeable with int.
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }
}
