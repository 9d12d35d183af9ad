/*
 * Builds the game screen. It publishes itself as Instance and then adds each controller, and those
 * controllers add the panel components beneath them. Instance is set first because components
 * created during these calls, such as Forest_BetOtherFunction, read it in their own Awake.
 */
using UnityEngine;
using Tools;

namespace Forest
{
    public class Forest_GamePlay : MonoBehaviour
    {
        public static Forest_GamePlay Instance;

        void Awake()
        {
            Instance = this;
            gameObject.AddComponent<Forest_GameUIController>();
            gameObject.AddComponent<Forest_UpUIController>();
            transform.GetComponent<Forest_UpUIController>().enabled = true;
            gameObject.AddComponent<Forest_MiddleUIController>();
            transform.GetComponent<Forest_MiddleUIController>().enabled = true;
            gameObject.AddComponent<Forest_DownUIController>();
            gameObject.AddComponent<Forest_FrontUIController>();
            //一些界面操控
            gameObject.AddComponent<Forest_UIMoveController>();
            //一些文本显示
            gameObject.AddComponent<Forest_LabelInfoManager>();
            transform.Find("MoveUI").gameObject.AddComponent<Forest_UIMove>();
        }
    }
}
