using UnityEngine;
using UnityEngine.UI;

namespace MobileScreenshot
{
    /// <summary>
    /// One page of the gallery: shows its shot's sprite on its Image.
    /// </summary>
    public class MobileScreenshotElement : MonoBehaviour
    {
        public ScreenshotData data;

        /// <summary>
        /// The page width of the gallery.
        /// </summary>
        public float Width
        {
            get
            {
                return GetComponent<RectTransform>( ).rect.width;
            }
        }

        /// <summary>
        /// Local x inside the page root.
        /// </summary>
        public float Position
        {
            get
            {
                return transform.localPosition.x;
            }
            set
            {
                Vector3 position = transform.localPosition;
                position.x = value;
                transform.localPosition = position;
            }
        }

        /// <summary>
        /// The sprite is null while the shot has no readable file.
        /// </summary>
        public void Load( ScreenshotData screenshotData )
        {
            data = screenshotData;
            GetComponent<Image>( ).sprite = data.Load( MobileScreenshotManager.Instance( ) );
        }
    }
}
