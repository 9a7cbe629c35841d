/*
 * Passes the begin-drag, drag and end-drag pointer events this object receives on to three
 * UnityEvents that can be set in the Inspector. The event data is not passed along, so
 * parameterless handlers can be wired without code.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace MobileScreenshot
{
    public class MobileScreenshotScrollRect : MonoBehaviour, IEndDragHandler , IBeginDragHandler , IDragHandler
    {
        [SerializeField]
        public UnityEvent onBeginDragEvent = new UnityEvent();
        [SerializeField]
        public UnityEvent onDragEvent = new UnityEvent();
        [SerializeField]
        public UnityEvent onEndDragEvent = new UnityEvent();

        public void OnBeginDrag( PointerEventData eventData )
        {
            onBeginDragEvent.Invoke( );
        }

        public void OnDrag( PointerEventData eventData )
        {
            onDragEvent.Invoke( );
        }

        public void OnEndDrag( PointerEventData eventData )
        {
            onEndDragEvent.Invoke( );
        }
    }

}
