/*
 * Exposes the project's four scenes as fixed Scene values, each holding a name and build index.
 * All returns them in index order as one shared read-only list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;

public sealed class SRScenes {
    private const string _tsInternal = "1.2.1-Unity4";
    private SRScenes() { }
    static IList<Scene> __all = new ReadOnlyCollection<Scene>(new Scene[] { new Scene("Cover", 0), new Scene("Loading", 1), new Scene("ingame", 2), new Scene("Garage", 3) });
    public static Scene Cover { get { return __all[0]; } }
    public static Scene Loading { get { return __all[1]; } }
    public static Scene ingame { get { return __all[2]; } }
    public static Scene Garage { get { return __all[3]; } }
    public  static IList<Scene> All { get { return __all; }}
}
