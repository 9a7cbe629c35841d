/*
 * A shop widget that shows its coins object only in the scene named ingame, checking once on
 * Start. It shows or hides the adShop tween through UITween.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : eeGames.Widget.Widget
{

	public GameObject coins;

	void Start()
	{
		if (Application.loadedLevelName == "ingame")
		{
			coins.SetActive(true);
		}
		else
		{
			coins.SetActive(false);
		}
	}
	void Update()
	{

	}

    public override void DestroyWidget()
    {
        base.DestroyWidget();
    }


	public void showAdshop()
	{
		UITween.ShowTween("adShop");

	}


	public void hideAdShop()
	{
		UITween.HideTween("adShop");

	}

}
