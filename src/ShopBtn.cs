/*
 * Toggles the shop panel on the WidgetManager stack when the button is clicked.
 */
using UnityEngine;
using eeGames.Widget;

public class ShopBtn : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }
    public void shopClick()
    {
        

                // With one or more widgets stacked, pops the top widget if the shop panel is
                // found, or else pops the top widget and pushes the shop. With an empty stack, it
                // only pushes the shop.
                if (WidgetManager.Instance.nowStackSize >= 1)
                {

                    if (WidgetManager.Instance.GetWidget(WidgetName.ShopPanle) != null)
                        {
                            WidgetManager.Instance.Pop();
                         }
                    else
                    {
                        WidgetManager.Instance.Pop();
                        WidgetManager.Instance.Push(WidgetName.ShopPanle, true);
                    }
                }
                else
                {
                    WidgetManager.Instance.Push(WidgetName.ShopPanle, true);
                }
    }
}
