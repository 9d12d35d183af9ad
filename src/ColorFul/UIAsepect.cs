/*
 * Chooses how the canvas scales from the screen's shape at start. Screens narrower than 1920:1080
 * match width; for example, 4:3 gives 1.33, which is below 1.78. Screens that are equal or wider
 * match height, and multiple serves only as the flag for that choice.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ColorFul
{
    public class UIAsepect : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            float deviceScale = (float)1920 / 1080;
            float currentWidth = 0;
            float currentHeight = 0;
           float multiple = 0;

            currentWidth=UnityEngine.Screen.width;
            currentHeight=UnityEngine.Screen.height;

            float currentScale=(float)currentWidth/(float)currentHeight;

            if (currentScale < deviceScale)
            {
                multiple= deviceScale/currentScale;
            }

            CanvasScaler canvasScale = transform.GetComponent<CanvasScaler>();
            if (multiple == 0)
            {
                canvasScale.matchWidthOrHeight = 1f;
            }
            else
            {
                canvasScale.matchWidthOrHeight = 0f;
            }
        }

    }
}
