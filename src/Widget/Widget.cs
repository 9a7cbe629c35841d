using UnityEngine;

namespace eeGames.Widget
{
    /// <summary>
    /// A menu panel. WidgetManager sets Id when it pushes the panel.
    /// </summary>
    public class Widget : MonoBehaviour
    {
        public WidgetName Id;

        protected virtual void Awake()
        {
        }

        /// <summary>
        /// Takes this panel off the manager's stack; panels call it from OnDestroy so that the stack
        /// never holds a destroyed panel.
        /// </summary>
        public virtual void DestroyWidget()
        {
            WidgetManager manager = FindObjectOfType<WidgetManager>();
            if (manager != null)
            {
                manager.Remove(this);
            }
        }
    }
}
