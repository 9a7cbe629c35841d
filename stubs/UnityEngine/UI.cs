// Stand-in for Unity's UI components (UnityEngine.UI): they keep what they are given and draw nothing.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : MonoBehaviour { }
}
