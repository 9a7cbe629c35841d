/*
 * Shows this reward button only once the player has played at least requireLevelCount levels and
 * has made no purchase, and fires firstShowAction the first time any button passes that check.
 * Start runs the check half a second later through a DOTween delayed call, and CheckAllButtonState
 * runs it again on every instance in the scene. The one-time flag is kept in PlayerPrefs under a
 * single key, so all instances share it and it lasts across sessions.
 */
using UnityEngine;
using DG.Tweening;

public class FirstPurchaseRewardButton : MonoBehaviour {
    public int requireLevelCount = 3;
    public UnityEngine.Events.UnityEvent firstShowAction = new UnityEngine.Events.UnityEvent();

	// Use this for initialization
	void Start () {
        DOVirtual.DelayedCall( 0.5f , () =>
        {
            CheckButtonState( );
        } );
	}
	
	void Update () {
	}

    [ContextMenu("CheckButtonState")] 
    public bool CheckButtonState( )
    {
        bool result = false;

        if( ZenmerexGames.Rateme.RatemeLevelHandler.PlayedLevelCount( ) < requireLevelCount )
        {
            result = false;
        }
        else
        {
            result = true;
        }

        // A recorded purchase hides the button even when the level threshold is met. For example,
        // with requireLevelCount 3 and 5 levels played, one purchase turns the result false.
        if( result == true && ZallalinSDK.Instance( ).TotalPurchaseCount( ) != 0 )
        {
            result = false;
        }

        Debug.Log(this.GetType().ToString()+ " --> Check State : " + result);
        gameObject.SetActive( result );

        if( result )
        {
            CheckFirstShowAction( );
        }

        return result;
    }

    public void CheckFirstShowAction( )
    {
        if( PlayerPrefs.GetInt( "FirstPurchaseReward" , 0 ) == 0 )
        {
            if( firstShowAction != null )
            {
                firstShowAction.Invoke( );
            }
            // The flag is written whether or not the event has listeners, so later checks on any
            // instance skip the event.
            PlayerPrefs.SetInt( "FirstPurchaseReward" , 1 );
        }
    }
    public static void CheckAllButtonState( )
    {
        var list = FindObjectsOfType<FirstPurchaseRewardButton>( );
        for( int i = 0; i < list.Length; i++ )
        {
            list[i].CheckButtonState( );
        }
    }
}
