/*
 * Scrolls the material's main texture offset by Scroll UV units per second.
 */
using UnityEngine;

public class ScrollingTexture : MonoBehaviour
{
    public Vector2 Scroll = new Vector2(0.05f, 0.05f);
    private Vector2 Offset = new Vector2(0, 0);

    void Update()
    {
        Offset += (Scroll * Time.deltaTime);
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", Offset);
    }
}
