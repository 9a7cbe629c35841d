// Stands in for TypeSafe's runtime: the scene entry that the generated SRScenes lists.
namespace TypeSafe
{
    public class Scene
    {
        public Scene(string name, int index)
        {
            this.name = name;
            this.index = index;
        }

        public string name { get; private set; }

        public int index { get; private set; }
    }
}
