/*
 * Scrolls a RawImage's texture by moving its uvRect origin Scroll units per second, keeping width
 * and height at one texture.
 */
using UnityEngine;

public class ScrollingGUI : MonoBehaviour
{
    public Vector2 Scroll = new Vector2(0.05f, 0.05f);
    private Vector2 Offset = new Vector2(0, 0);

    void Update()
    {
        // Offset keeps growing; at 0.05 per second it gains one full texture every 20 seconds.
        Offset += (Scroll * Time.deltaTime);
        GetComponent<UnityEngine.UI.RawImage>().uvRect = new Rect(	Offset.x, 
                                                                    Offset.y, 
                                                                    1,
                                                                    1);
    }
}
