#region Using Statements
using System;
#if NETFX_CORE && !UNITY_EDITOR
using Windows.Storage;
#endif
using UnityEngine;
#endregion

public sealed class SRLayerMask
{
    private const string _tsInternal = "1.2.1-Unity4";

    // All and None act as Everything and Nothing respectively.
    public const Int32 All                 = Int32.MaxValue;
    public const Int32 None                = 0;

    public const Int32 Default             = 0x1 << 0;
    public const Int32 TransparentFX       = 0x1 << 1;
    public const Int32 Ignore_Raycast      = 0x1 << 2;
    public const Int32 Water               = 0x1 << 4;
    public const Int32 UI                  = 0x1 << 5;
        
    // User-specified Layers.
    public const Int32 Vehicle              = 0x1 << 8;
    public const Int32 Wheel                = 0x1 << 9;
    public const Int32 Ground               = 0x1 << 10;
    public const Int32 DontWithDefault      = 0x1 << 11;
    public const Int32 GlobalProjectorLayer = 0x1 << 12;
    public const Int32 DontWithVehicle      = 0x1 << 13;
    public const Int32 Trigger              = 0x1 << 14;
    public const Int32 Build                = 0x1 << 15;
    public const Int32 Goods                = 0x1 << 16;
    public const Int32 SmallItem            = 0x1 << 17;
    public const Int32 Tree                 = 0x1 << 18;
    public const Int32 CarCreatTrigger      = 0x1 << 19;
    public const Int32 TallBuilding         = 0x1 << 20;
    public const Int32 CarTriggerPoint      = 0x1 << 21;
    public const Int32 Terrain              = 0x1 << 22;


	private SRLayerMask () {}
}
