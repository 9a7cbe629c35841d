using UnityEngine;

namespace MobileScreenshot
{
    /// <summary>
    /// Pops up a shot just taken for showDuration seconds, then hides itself.
    /// </summary>
    public class MobileScreenshotAutoShow : MonoBehaviour
    {
        public MobileScreenshotElement element;
        public float showDuration = 2f;

        /// <summary>
        /// A capture that saved no file shows nothing; a newer shot restarts the time.
        /// </summary>
        public void ShowWithCheck( ScreenshotData data )
        {
            if( ScreenshotData.IsNullOrEmpty( data ) )
            {
                return;
            }
            gameObject.SetActive( true );
            element.Load( data );
            CancelInvoke( "Hide" );
            Invoke( "Hide" , showDuration );
        }

        private void Hide( )
        {
            gameObject.SetActive( false );
        }
    }
}
