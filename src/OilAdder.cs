using UnityEngine;

/// <summary>
/// The aircraft's fuel. While decreaseOil is set a full tank lasts fullTime seconds.
/// </summary>
public class OilAdder : MonoBehaviour
{
    private static OilAdder single;

    public bool decreaseOil;

    public float fullTime = 120f;

    // The fuel left, from 0 to 1.
    public float oil = 1f;

    public static OilAdder GetSington()
    {
        if (single == null)
        {
            single = FindObjectOfType<OilAdder>();
        }
        return single;
    }

    void Update()
    {
        if (decreaseOil)
        {
            oil = Mathf.MoveTowards(oil, 0f, Time.deltaTime / fullTime);
        }
    }

    public float OilPesent()
    {
        return oil;
    }
}
