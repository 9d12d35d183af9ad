/*
 * Shows the bank password change dialog. Old, new and confirm fields are cached as the user types,
 * validated together when the confirm button is pressed, and sent through
 * BankLogic.RequestModifyPsd. The result returns as a Bank_MondifyPSD_Event from EventCenter, and
 * its tip text is shown in a popup. The panel scales in on enable with the backdrop button
 * inactive until the tween ends, and closing reactivates historyWindow or clears HallUIControl's
 * OnPropWindow flag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientPlat;
using EventHandleModel;
using HallEvent;
using Tools;

namespace HallUI
{
    public class ModifyBankPassWindow : MonoBehaviour
    {
        RectTransform bg;

        InputField OldPassInputField;

        InputField NewPassInputField;

        InputField SurePassInputField;

        Button CloseButton;

        Button SureButton;

        string oldpass;

        string newPass;

        string surePass;

        /// <summary>
        /// Set from the BankLogic singleton in Init, so it is null until Start has run.
        /// </summary>
        BankLogic Logic;
        /// <summary>  
        /// 是否正在提交数据  
        /// </summary>  
        bool isSubmiting = false;

        public GameObject historyWindow;
        Image imageBlur;

        Sprite blurBK;

        public Sprite BlurBK
        {
            get
            {
                return blurBK;
            }
            set
            {
                blurBK = value;
                imageBlur.sprite = blurBK;
            }
        }

        void Awake()
        {
            FindChild();
        }

        void Start()
        {
            Init();
        }

        /// <summary>
        /// The fields are reset on every show, so no password from an earlier visit remains.
        /// </summary>
        void OnEnable()
        {
            bg.localScale = Vector3.zero;
            OldPassInputField.text = string.Empty;
            NewPassInputField.text = string.Empty;
            SurePassInputField.text = string.Empty;
            imageBlur.GetComponent<Button>().interactable = false;
            bg.DOScale(Vector3.one, 0.5f).OnComplete(DisableGameMove);
        }

        /// <summary>
        /// Runs when the scale-in tween completes; enabling the backdrop only at that point keeps
        /// an early click from closing the window mid-animation.
        /// </summary>
        void DisableGameMove()
        {
            HallUIControl.Instance.OnPropWindow = true;   
            imageBlur.GetComponent<Button>().interactable = true;  
        }

        void FindChild()
        {
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            bg = transform.Find("bg").GetComponent<RectTransform>();
            OldPassInputField = bg.Find("InputPanel/OldPassInputField").GetComponent<InputField>();
            NewPassInputField = bg.Find("InputPanel/NewPassInputField").GetComponent<InputField>();
            SurePassInputField = bg.Find("InputPanel/SurePassInputField").GetComponent<InputField>();
            CloseButton = bg.Find("CloseButton").GetComponent<Button>();
            SureButton = bg.Find("SureButton").GetComponent<Button>();
        }

        /// <summary>
        /// Called from Start, so the listeners and the EventCenter subscription are added once per
        /// component lifetime.
        /// </summary>
        void Init()
        {
            Logic = HNSingleton<BankLogic>.Instance;
            // The values are cached from change events; clearing a field also clears its cached
            // value.
            OldPassInputField.onValueChanged.AddListener(SaveOldPass);
            OldPassInputField.onEndEdit.AddListener(SubmitOldPass);
            NewPassInputField.onValueChanged.AddListener(SaveNewPass);
            SurePassInputField.onValueChanged.AddListener(SaveSurePass);
            SurePassInputField.onEndEdit.AddListener(SubmitSurePass);           
            CloseButton.onClick.AddListener(Close);
            SureButton.onClick.AddListener(Sure);
            imageBlur.GetComponent<Button>().onClick.AddListener(Close);
            AddListen();
        }

        void Clear()
        {
            OldPassInputField.text = string.Empty;
            NewPassInputField.text = string.Empty;
            SurePassInputField.text = string.Empty;
        }

        void Close()
        {
            if(historyWindow != null)
            {
                historyWindow.gameObject.SetActive(true);
                HallUIControl.Instance.OnPropWindow = true;
            }
            else
            {
                HallUIControl.Instance.OnPropWindow = false;
            }
            Hide();
        }

        void Hide()
        {
            gameObject.SetActive(false);
        }

        void OnDisable()
        {
            HallUIControl.Instance.OnPropWindow = false;
        }

        private void Sure()
        {
            ModifyPass();
        }

        void SaveOldPass(string pass)
        {
            if (string.IsNullOrEmpty(pass))
            {
                oldpass = string.Empty;
                return;
            }
            oldpass = pass;
        }

        /// <summary>
        /// End-edit repeats the save for non-empty text only; empty text returns and leaves
        /// whatever onValueChanged stored.
        /// </summary>
        void SubmitOldPass(string pass)
        {
            if (string.IsNullOrEmpty(pass))
            {
                return;
            }
            SaveOldPass(pass);
        }

        void SaveNewPass(string pass)
        {
            if (string.IsNullOrEmpty(pass))
            {
                newPass = string.Empty;
                return;
            }

            newPass = pass;
        }

        void SaveSurePass(string pass)
        {
            // Like the other savers this accepts empty text, so clearing the confirm field is
            // caught by CheckValidity.
            surePass = pass;
        }

        /// <summary>
        /// Warns as soon as editing ends if the confirm text differs from the cached new password;
        /// submitting is blocked only by CheckValidity.
        /// </summary>
        void SubmitSurePass(string pass)
        {
            if (string.IsNullOrEmpty(pass))
            {
                return;
            }
            SaveSurePass(pass);

            if (!string.Equals(newPass, surePass))
            {
                PopMessageView.Instance.ShowPopMessage("确认密码和新密码不一样，请检查并重新输入!");
            }
        }

        /// <summary>
        /// The tip is shown and the request sent only after every check passes; the tip stays until
        /// the result event hides it.
        /// </summary>
        void ModifyPass()
        {
            if (CheckValidity())
            {
                TextTipView.Instance.ShowTip("正在提交修改...", true);
                Logic.RequestModifyPsd(oldpass, newPass);
                isSubmiting = true;
            }
        }

        /// <summary>
        /// Stops at the first failure. Old, new and confirm must be non-empty, the new password
        /// must be 6 to 20 characters, and confirm must match it exactly. A 5-character new
        /// password fails the minimum-length check even when the confirm field matches.
        /// </summary>
        bool CheckValidity()
        {
            if (string.IsNullOrEmpty(oldpass))
            {
                PopMessageView.Instance.ShowPopMessage("密码输入不能为空,请重新输入!");
                return false;
            }

            if (string.IsNullOrEmpty(newPass))
            {
                PopMessageView.Instance.ShowPopMessage("新密码输入不能为空,请重新输入");
                return false;
            }

            if (string.IsNullOrEmpty(surePass))
            {
                PopMessageView.Instance.ShowPopMessage("确认密码输入不能为空,请重新输入");
                return false;
            }

            if (newPass.Length < 6)
            {
                PopMessageView.Instance.ShowPopMessage(string.Format("新密码长度最少为{0}个字符!",6));
                return false;
            }

            if (newPass.Length > 20)
            {
                PopMessageView.Instance.ShowPopMessage(string.Format("密码长度最多为{0}个字符!", 20));
                return false;
            }

            if (!newPass.Equals(surePass))
            {
                PopMessageView.Instance.ShowPopMessage("确认密码和新密码不一致，请重新输入");
                return false;
            }

            return true;
        }

        void AddListen()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Bank_MondifyPSD_Event, HandlerModifyResultEvent);
        }

        void RemoveListen()
        {
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Bank_MondifyPSD_Event, HandlerModifyResultEvent);
        }

        /// <summary>
        /// Hides the tip if it is still showing, then shows the server's Tip text for 2 seconds.
        /// The as-cast yields null if the event is not a HNBankModifyPsdEvent.
        /// </summary>
        void HandlerModifyResultEvent(IEvent evt)
        {
            HallEvent.HNBankModifyPsdEvent modifyEvent = evt as HallEvent.HNBankModifyPsdEvent;
            if (TextTipView.Instance.isShowing)
            {
                TextTipView.Instance.Hide();
            }
            PopMessageView.Instance.ShowPopMessage(modifyEvent.Tip, 2f);
        }

        //修改结果
        void ModifyPsdResult(bool Result)
        {
            // On success, stores the MD5 of the new password in the user detail. In every case it
            // hides the tip, shows the result and clears the fields.
            string strTip = "修改密码失败";
            if (Result)
            {
                strTip = "修改密码成功";
                GameController.Instance.UserContent.Detail.MD5Pass = Tools.HNEnctryptTools.MD5Encrypt(newPass);
            }
            TextTipView.Instance.Hide();
            PopMessageView.Instance.ShowPopMessage(strTip);
            Clear();
        }
    }
}
