/*
 * Enlarges the orthographic camera so that at least 8 world units fit across the screen; it never
 * shrinks it.
 */
using UnityEngine;

public class gamecamera : MonoBehaviour
{
    private float devW = 8;
    void Start()
    {
        float dh = Screen.height;
        float os = this.GetComponent<Camera>().orthographicSize;
        float dw = Screen.width/dh;
        // Visible width is 2 * size * aspect. At 1024x768 with size 2.5 that is 6.67, so the size
        // becomes 8 / (2 * 1.333) = 3.
        if(devW > os * 2 * dw)
        {
            os = devW / (2 * dw);
            this.GetComponent<Camera>().orthographicSize = os;
        }
    }
}
