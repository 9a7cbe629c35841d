using UnityEngine;

public class UvAnimation : MonoBehaviour
{
    public Material material;

    public float startOffset;

    public float offset = 0.1f;

    void Start()
    {
        InvokeRepeating("changeUV", 0.1f, 1f);
    }

    /// <summary>
    /// Runs once a second; with offset 0.1, about ten steps run before the value passes 1 and
    /// resets to 0.
    /// </summary>
    public void changeUV()
    {
        startOffset = startOffset + offset;

        if (startOffset > 1)
        {
            startOffset = 0f;
        }
        else
        {
            material.SetTextureOffset("_MainTex", new Vector2(0, startOffset));
        }
    }
}
