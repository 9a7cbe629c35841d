/*
 * Holds the project's tag names as string constants, so code can compare tags without typing
 * literals. All lists the same names in a read-only list, in declaration order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;

//	Constants file generated from:
// 	TypeSafe.Unity4.Source.SerializedObject.Search.TagFactory

public sealed class SRTags {
    private const string _tsInternal = "1.2.1-Unity4";
    public const string Untagged = "Untagged";
    public const string Respawn = "Respawn";
    public const string Finish = "Finish";
    public const string EditorOnly = "EditorOnly";
    public const string MainCamera = "MainCamera";
    public const string Player = "Player";
    public const string GameController = "GameController";
    public const string RoadPoint = "RoadPoint";
    /// <summary>
    /// Identifiers cannot contain spaces, so the "Car Collider" tag is named Car_Collider while its
    /// value keeps the space.
    /// </summary>
    public const string Car_Collider = "Car Collider";
    public const string MissionPoint = "MissionPoint";
    public const string FinalPoint = "FinalPoint";
    public const string AnimTag = "AnimTag";
    public const string Fire = "Fire";
    public const string FxTemporaire = "FxTemporaire";
    public const string YiliCamera = "YiliCamera";
    public const string ColliderItem = "ColliderItem";
    public const string RoadItem = "RoadItem";
    public const string Ground = "Ground";
    public const string Water = "Water";
    public const string AirWall = "AirWall";
    public const string HangObj = "HangObj";
    public const string Hook = "Hook";
    public const string Parent = "Parent";
    public const string sound = "sound";
    private SRTags () { }
    /// <summary>
    /// This array repeats each constant's value by hand, so a tag added above also has to be added
    /// here for All to include it.
    /// </summary>
    private static IList<string> __all = new ReadOnlyCollection<string>(new string[] { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController", "RoadPoint", "Car Collider", "MissionPoint", "FinalPoint", "AnimTag", "Fire", "FxTemporaire", "YiliCamera", "ColliderItem", "RoadItem", "Ground", "Water", "AirWall", "HangObj", "Hook", "Parent", "sound" });
    public  static IList<string>  All { get { return __all; }}
}
