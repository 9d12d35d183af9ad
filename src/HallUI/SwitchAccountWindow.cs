/*
 * Shows the current player's nickname, avatar and a fixed version label, with buttons to close the
 * window or switch account. Widgets are cached in Awake and filled once in Start, and the hall's
 * OnPropWindow flag stays true while the window is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    /// <summary>
    /// 切换账号窗口
    /// </summary>
    public class SwitchAccountWindow : MonoBehaviour
    {
        /// <summary>
        /// 昵称
        /// </summary>
        private Text NickText;

        /// <summary>
        /// 头像
        /// </summary>
        private Image Icon;

        /// <summary>
        /// 关闭按钮
        /// </summary>
        private Button closeButton;

        private Button SwitchButton;

        /// <summary>
        /// 大厅版本
        /// </summary>
        private Text VersionText;

        void Awake()
        {
            FindChild();
        }

        // Use this for initialization
        void Start()
        {
            Init();
        }

        /// <summary>
        /// 查找组件
        /// </summary>
        private void FindChild()
        {
            NickText = transform.Find("nickName").GetComponent<Text>();
            Icon = transform.Find("icon").GetComponent<Image>();
            closeButton = transform.Find("CloseButton").GetComponent<Button>();
            SwitchButton = transform.Find("SwitchButton").GetComponent<Button>();
            VersionText = transform.Find("VersionText").GetComponent<Text>();
        }

        /// <summary>
        /// 初始化窗口
        /// </summary>
        void Init()
        {
            NickText.text = GameController.Instance.UserContent.Detail.NickName;
            VersionText.text = "V1.72R20161010";
            // Reuses the avatar already loaded by PersonInfoWindow, so that panel must have awoken
            // before this Start runs.
            Sprite sprite = PersonInfoWindow.Instance.GetIconSprite();
            Icon.sprite = sprite;
            // Listeners are added in Start, which runs once, so reopening the window does not
            // stack handlers.
            closeButton.onClick.AddListener(Close);
            SwitchButton.onClick.AddListener(SwitchAccount);
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        void Close()
        {
            // Closing goes through the disable tween on this object instead of deactivating it
            // directly.
            GetComponent<UIOnDisableTween>().PlayDisableTween();
        }

        void OnEnable()
        {
            //大厅显示
            HallUIControl.Instance.OnPropWindow = true;
        }

        void OnDisable()
        {
            //大厅显示
            HallUIControl.Instance.OnPropWindow = false;
        }

        /// <summary>
        /// 切换账号
        /// </summary>
        void SwitchAccount()
        {
            // Hands the account switch to UIQuitGameControl.
            UIQuitGameControl.Instance.SwitchAccount();
        }
    }
}
