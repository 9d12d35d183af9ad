using Tools;
using UnityEngine;

namespace WaterMargin
{
    /// <summary>
    /// Placeholder component: Start and Update are empty, so attaching it changes nothing.
    /// </summary>
    public class WaterMarginUIInfo : MonoBehaviour
    {
        #region 系统函数
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        #endregion

    }
}
