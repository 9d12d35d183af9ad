/*
 * Shows a popup with another player's account details. The window is built lazily on first access
 * to Instance: a prefab is instantiated, placed under the hall window manager and given tween
 * components, and Awake then caches the child text and image widgets. Open activates the window
 * and fills its fields from a detail message. Close only deactivates it, so the cached instance is
 * reused the next time it is opened.
 */
using ClientPlat;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    public class UserInfoDetail : MonoBehaviour
    {
        private Button CloseButton;
        private Text nickName;
        private Text sex;
        private Text GoldNum;
        private Text loginName;
        private Image headIcon;
        private Text userID;
        private MSG_GP_UsrInfo_Detail userinfo;
        private static UserInfoDetail _instance;

        public static UserInfoDetail Instance
        {
            get
            {
                // Unity's overloaded equality treats a destroyed object as null, so a destroyed
                // window is rebuilt here on the next access.
                if (_instance == null)
                {
                    var uiroot = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/UserInfoDetail");
                    GameObject ui = Instantiate(uiroot) as GameObject;
                    ui.transform.SetParent(HallPrpWindowManager.Instance.transform);
                    UtilsTool.ResetTransform(ui.transform);
                    ui.AddComponent<UIOnEnableTween>();
                    ui.AddComponent<UIOnDisableTween>();
                    _instance = ui.AddComponent<UserInfoDetail>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The head icon is set only here; Open leaves it unchanged.
        /// </summary>
        public void ShowHeadIcon(Sprite ip)
        {
            headIcon.sprite = ip;
        }

        public void Open(MSG_GP_UsrInfo_Detail data)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            userinfo = data;
            // Names arrive as sbyte arrays and are converted through HNNetToolKit before display.
            string tuName = HNNetToolKit.Instance.SbyteArrayToString(data.szNickName);
            loginName.text = HNNetToolKit.Instance.SbyteArrayToString(data.szUsrName);
            nickName.text = tuName;
            // A flag of 1 selects the first label; any other value selects the second.
            sex.text = userinfo.sSexFlag == 1 ? "男" : "女";
            GoldNum.text =data.nWalletMoney.ToString();
            userID.text = data.nUsrID.ToString();
        }

        void Awake()
        {
            CloseButton = transform.Find("CloseButton").GetComponent<Button>();
            CloseButton.onClick.AddListener(Close);
            nickName = transform.Find("RightPanel/nick/NickName").GetComponent<Text>();
            sex = transform.Find("RightPanel/sex/sex").GetComponent<Text>();
            GoldNum = transform.Find("RightPanel/Gold/GoldNum").GetComponent<Text>();
            headIcon = transform.Find("LeftPanel/Icon").GetComponent<Image>();
            userID = transform.Find("LeftPanel/UserId").GetComponent<Text>();
            loginName = transform.Find("RightPanel/loginName/loginName").GetComponent<Text>();
        }

        void Start()
        {

        }

        /// <summary>
        /// //关闭界面
        /// </summary>
        public void Close()
        {
            // The static instance is kept, so a later Open reuses this hidden window.
            gameObject.SetActive(false);
        }

        void Update()
        {

        }
    }
}
