using System;
using UnityEngine;
using eeGames.Widget;

public class DailyBtn : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        freshNewDays();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DailyClick() {
        if (WidgetManager.Instance.nowStackSize >= 1)
        {
            // If the daily panel exists, only pop; otherwise swap the top widget for it, so
            // repeated clicks toggle.
            if (WidgetManager.Instance.GetWidget(eeGames.Widget.WidgetName.DailyPanel) != null)
            {
                WidgetManager.Instance.Pop(true);
            }
            else
            {
                WidgetManager.Instance.Pop(true);
                WidgetManager.Instance.Push(eeGames.Widget.WidgetName.DailyPanel, true);
            }
        }
        else {
            WidgetManager.Instance.Push(eeGames.Widget.WidgetName.DailyPanel, true);
        }
    }

    public void freshNewDays() {
        // A missing key reads as 0 and DayOfYear is never 0, so 0 means no day is stored yet.
        if (PlayerPrefs.GetInt("oldDailyDayNumber") == 0)
        {
            PlayerPrefs.SetInt("oldDailyDayNumber", DateTime.Now.DayOfYear);
            PlayerPrefs.SetInt("oldDailyYear", DateTime.Now.Year);
            DailyClick();
        }
        else { 
            // The year is kept too, so the same date a year later is a new day.
            if (DateTime.Now.DayOfYear != PlayerPrefs.GetInt("oldDailyDayNumber") || DateTime.Now.Year != PlayerPrefs.GetInt("oldDailyYear")) 
            {
                DailyClick();
                PlayerPrefs.SetInt("oldDailyDayNumber", DateTime.Now.DayOfYear);
                PlayerPrefs.SetInt("oldDailyYear", DateTime.Now.Year);
            }
        }
    }
}
