/*
 * When the pointer is released, opens the rating page through the rating handler singleton and
 * logs a click event in Google Analytics together with the loaded level's name.
 */
using UnityEngine;
using ZenmerexGames.Rateme;
using ZenmerexGames.Common;
using UnityEngine.EventSystems;

public class RatemeButton : MonoBehaviour , IPointerUpHandler {

	public void OnPointerUp( PointerEventData eventData )
	{
		ShowGameRatePage(  );
	}

	public static void ShowGameRatePage( )
	{
        Singleton<RatemeHandler>.GetInstance().ShowGamePage();
        GoogleAnalyticsV4.getInstance().LogEvent("Click Rateme Button", Application.loadedLevelName, string.Empty, 0L);
	}
}
