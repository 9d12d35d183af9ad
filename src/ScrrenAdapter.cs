using UnityEngine;
using UnityEngine.UI;

public class ScrrenAdapter : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        // Applies full-screen fitting whatever ScreenAdaptConfig says. It does nothing without a
        // CanvasScaler.
        var scaler = GetComponent<CanvasScaler>();
        if (scaler != null)
        {
            UtilsTool.AdpaterFullScreen(scaler);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
