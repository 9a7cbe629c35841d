// Stands in for TypeSafe's runtime: the scene entry that the generated SRScenes lists.
namespace TypeSafe
{
    public class Scene
    {
        public Scene(string name, int index) { }
    }
}
