/*
 * Sends an increase-bet request for one jewel colour when the attached button is clicked. The
 * colour comes from the parent object's name, is parsed into a GameConfig.JewelsType value, and is
 * passed with isAdd 1 to the BetPanelContent fetched in Start.
 */
using UnityEngine;
using EventHandleModel;
using UnityEngine.UI;
using Common;
using Tools;

namespace JMGame
{
    /// <summary>
    /// 通过方块中挂接的正按钮请求服务器加减注
    /// </summary>
    public class BetPanelButtonItemPlus : MonoBehaviour
    {
        private string Color;
        private BetPanelContent betPanelContent;

        void Awake()
        {
            // The parent's name must match a JewelsType member exactly, so "Blue" gives 1; any
            // other name makes Enum.Parse throw on click.
            Color = transform.parent.name;
        }

        // 按钮点击请求服务器下注
        private void ButtonClick()
        {
            LocalResourcesManager.Instance.PlayButtonAudio();
            byte isAdd = 1;                                                                       // 增加一才减
            var type = (int)System.Enum.Parse(typeof(GameConfig.JewelsType), Color);               // 颜色返回砖石类型
            Debug.Log(type);
            betPanelContent.RequestBetInfo(isAdd, type);
        }

        void Start()
        {
            // 获取ContentBase派生类
            betPanelContent = JMGameController.Instance.GetContentPage(ContentEnum.BetPanelContent) as BetPanelContent;
        }

        void Update()
        {

        }

        void OnEnable()
        {
            // Added on enable and removed on disable, so the handler is registered once while the
            // object is enabled.
            GetComponent<Button>().onClick.AddListener(ButtonClick);
        }

        void OnDisable()
        {
            GetComponent<Button>().onClick.RemoveListener(ButtonClick);
        }
    }
}
