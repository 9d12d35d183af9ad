using UnityEngine;
using UnityEngine.UI;

public class StretchScreenAdapter : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        // Applies the aspect adjustment only in stretching mode, which is the default.
        if (ScreenAdaptConfig.AdapteStyle == ScreenAdaptConfig.kScreenStretching)
        {
            UtilsTool.ScreenAspect(gameObject.transform);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
