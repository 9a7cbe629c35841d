using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace eeGames.Widget
{
    /// <summary>
    /// A stack of panels, each made from its entry in the "WidgetDatabase" resource and held under
    /// this object. The bool of Push and Pop plays the panel's scale tween: in from zero on Push,
    /// out to zero before the panel is destroyed on Pop.
    /// </summary>
    public class WidgetManager : wSingleton<WidgetManager>
    {
        public float tweenTime = 0.3f;

        WidgetDatabase database;
        List<Widget> stack = new List<Widget>();

        void Awake()
        {
            database = Resources.Load<WidgetDatabase>("WidgetDatabase");
        }

        public int nowStackSize
        {
            get
            {
                return stack.Count;
            }
        }

        public void Push(WidgetName name, bool tween = false)
        {
            WidgetData data = database.GetDatabase().Find(d => d.Id == name);
            Widget widget = (Widget)Instantiate(data.Prefab, transform);
            widget.Id = name;
            stack.Add(widget);
            if (tween)
            {
                Vector3 scale = widget.transform.localScale;
                widget.transform.localScale = Vector3.zero;
                widget.transform.DOScale(scale, tweenTime);
            }
        }

        public void Pop(bool tween = false)
        {
            Widget widget = GetTopWidget();
            stack.Remove(widget);
            if (tween)
            {
                widget.transform.DOScale(Vector3.zero, tweenTime).OnComplete(() => Destroy(widget.gameObject));
            }
            else
            {
                Destroy(widget.gameObject);
            }
        }

        /// <summary>
        /// The named panel on the stack, or null.
        /// </summary>
        public Widget GetWidget(WidgetName name)
        {
            return stack.Find(w => w.Id == name);
        }

        public Widget GetTopWidget()
        {
            return stack.Count > 0 ? stack[stack.Count - 1] : null;
        }

        /// <summary>
        /// Marks the named panel popped (it hid itself): off the stack and destroyed.
        /// </summary>
        public void SetPopOver(WidgetName name)
        {
            Widget widget = GetWidget(name);
            stack.Remove(widget);
            Destroy(widget.gameObject);
        }

        internal void Remove(Widget widget)
        {
            stack.Remove(widget);
        }
    }
}
