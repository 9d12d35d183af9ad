/*
 * In the original-size mode only, fits an attached CanvasScaler through UtilsTool and shows a
 * ScreenBlackPanel child, skipping either part if it is absent.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScreenAdapter : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        // The mode is read once in Start, so later changes to AdapteStyle don't affect this
        // canvas.
        if (ScreenAdaptConfig.AdapteStyle == ScreenAdaptConfig.kScreenOriginal)
        {
            var scaler = GetComponent<CanvasScaler>();
            if (scaler != null)
            {
                UtilsTool.AdpaterFullScreen(scaler);
            }

            var blackPan = transform.Find("ScreenBlackPanel");
            if (blackPan != null)
            {
                blackPan.gameObject.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
