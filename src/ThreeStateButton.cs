using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A top-bar button with three looks: normal, chosen (its panel is open) and lit (the red point
/// that asks for a tap).
/// </summary>
public class ThreeStateButton : MonoBehaviour
{
    public Button _button;
    public GameObject choosedImage;
    public GameObject lightImage;
    public bool choosed;

    public void SetChoosed(bool value)
    {
        choosed = value;
        choosedImage.SetActive(value);
    }

    public void SetLight(bool value)
    {
        lightImage.SetActive(value);
    }
}
