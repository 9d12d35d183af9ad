/*
 * Shows a pop-up for changing the account password with old, new and confirm fields. Awake finds
 * the children; Start, which runs once after the first enable, wires the listeners and subscribes
 * to the modify-user-info result event until OnDestroy. Each keystroke copies field text into
 * cached strings. Finishing the old-password field checks its MD5 against the stored hash, and
 * finishing the confirm field compares it with the new one. Sure validates the cached values,
 * sends MondifyUserPSD and sets isSubmiting. The result handler empties the fields and, for a
 * password result while isSubmiting is set, shows the outcome and on success updates the stored
 * hash.
 */
using EventHandleModel;
using UnityEngine;
using UnityEngine.UI;
using HallEvent;
using Tools;
using DG.Tweening;
using ClientPlat;

namespace HallUI
{
    public class ModifyPassWindow : MonoBehaviour
    {

        private RectTransform bg;
        private InputField OldPassInputField;
        private InputField NewPassInputField;
        private InputField SurePassInputField;
        private Button CloseButton;
        private Button SureButton;
        /// <summary>
        /// Copies of the field text kept current by onValueChanged; CheckValidity and
        /// MondifyUserPSD read these rather than the InputFields.
        /// </summary>
        private string oldpass;
        private string newPass;
        private string surePass;
        private PersonalCenter Logic;
        /// <summary>
        /// Set after a request is sent and cleared by the first password-type result; results that
        /// arrive while it is false produce no message.
        /// </summary>
        private bool isSubmiting = false;

        public GameObject historyWindow;

        private Image imageBlur;

        private Sprite blurBK;

        /// <summary>
        /// Only usable after Awake, because the setter writes to imageBlur.
        /// </summary>
        public Sprite BlurBK
        {
            get { return blurBK; }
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

        // Use this for initialization
        void Start()
        {
            // Listeners are added only here, once per object, so repeated enable and disable
            // cycles do not register them twice.
            Init();
        }

        void OnEnable()
        {
            // After Init has attached listeners, clearing each field also empties its cached copy
            // through onValueChanged.
            bg.localScale = Vector3.zero;
            OldPassInputField.text = string.Empty;
            NewPassInputField.text = string.Empty;
            SurePassInputField.text = string.Empty;
            bg.DOScale(Vector3.one, 0.5f).OnComplete(DisableGameMove);
            // The background button stays disabled until DisableGameMove re-enables it after the
            // 0.5 s tween, so a click cannot close the window mid-animation.
            imageBlur.GetComponent<Button>().interactable = false;
        }

        void DisableGameMove()
        {
            HallUIControl.Instance.OnPropWindow = true;
            imageBlur.GetComponent<Button>().interactable = true;
        }

        /// <summary>
        /// All lookups use fixed child paths under bg and Bkitems.
        /// </summary>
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
        /// 初始化
        /// </summary>
        void Init()
        {
            Logic = HNSingleton<PersonalCenter>.Instance;
            // Every field caches its text on each change, but only the old and confirm fields
            // validate when editing ends.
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

        /// <summary>
        /// Called from the result handler so the fields start empty after each reply.
        /// </summary>
        void Clear()
        {
            OldPassInputField.text = string.Empty;
            NewPassInputField.text = string.Empty;
            SurePassInputField.text = string.Empty;
        }

        /// <summary>
        /// If a history window exists, it is reactivated before Hide, so OnDisable sees it active
        /// and leaves OnPropWindow true.
        /// </summary>
        void Close()
        {
            if (historyWindow != null)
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

        /// <summary>
        /// Clears the flag when no history window exists or it is inactive. For example, with a
        /// history window, Close activates it first, so this keeps the flag set.
        /// </summary>
        void OnDisable()
        {
            if (historyWindow == null || !historyWindow.activeSelf)
            {
                HallUIControl.Instance.OnPropWindow = false;
            }
        }

        void OnDestroy()
        {
            // Unsubscribing happens only here, so the handler stays registered even while the
            // window is hidden.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance != null)
                RemoveListen();
        }

        void Sure()
        {
            ModifyPass();
        }

        /// <summary>
        /// 保存旧密码
        /// </summary>
        /// <param name="pass"></param>
        void SaveOldPass(string pass)
        {
            // Null is stored as empty so later IsNullOrEmpty checks treat a cleared field and a
            // missing value alike.
            if (string.IsNullOrEmpty(pass))
            {
                oldpass = string.Empty;
                return;
            }
            oldpass = pass;
        }

        /// <summary>
        /// 验证旧密码
        /// </summary>
        /// <param name="pass"></param>
        private void SubmitOldPass(string pass)
        {
            // An empty entry skips the check; the cached value was already emptied by
            // onValueChanged.
            if (string.IsNullOrEmpty(pass))
            {
                return;
            }
            SaveOldPass(pass);
            // The MD5 string of the typed text is compared with the stored MD5Pass by exact,
            // case-sensitive string equality; on mismatch both the cache and the field are wiped
            // so the user must retype.
            string MD5 = HNEnctryptTools.MD5Encrypt(oldpass);
            if (!MD5.Equals(GameController.Instance.UserContent.Detail.MD5Pass))
            {
                oldpass = string.Empty;
                OldPassInputField.text = string.Empty;
                PopMessageView.Instance.ShowPopMessage("密码输入不正确，请重新输入!");
            }
        }

        /// <summary>
        /// 保存新密码
        /// </summary>
        /// <param name="pass"></param>
        void SaveNewPass(string pass)
        {
            if (string.IsNullOrEmpty(pass))
            {
                newPass = string.Empty;
                return;
            }
            newPass = pass;
        }

        /// <summary>
        /// 保存确认密码
        /// </summary>
        /// <param name="pass"></param>
        void SaveSurePass(string pass)
        {
            // Stores the raw value with no empty-string normalisation; CheckValidity uses
            // IsNullOrEmpty, so null and empty still fail alike there.
            surePass = pass;
        }

        /// <summary>
        /// 验证确认密码
        /// </summary>
        /// <param name="pass"></param>
        private void SubmitSurePass(string pass)
        {
            if (string.IsNullOrEmpty(pass))
            {
                return;
            }
            SaveSurePass(pass);
            // The static string.Equals accepts nulls; a mismatch only warns and clears nothing,
            // and CheckValidity repeats the comparison before sending.
            if (!string.Equals(newPass, surePass))
            {
                PopMessageView.Instance.ShowPopMessage("确认密码和新密码不一样，请检查并重新输入!");
            }
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        void ModifyPass()
        {
            // Nothing is sent unless every check passes, and isSubmiting is raised only after the
            // call returns.
            if (CheckValidity())
            {
                TextTipView.Instance.ShowTip("正在提交修改...", 10);
                Logic.MondifyUserPSD(oldpass, newPass);
                isSubmiting = true;
            }
        }

        /// <summary>
        /// 检测有效性
        /// </summary>
        /// <returns></returns>
        bool CheckValidity()
        {
            // Each branch shows its own message and returns false. Order: old, new, then confirm
            // must be non-empty; new must be 6 to 20 characters; confirm must equal new. For
            // example, "abc12" fails the minimum, and "abcdef" with "abcdeg" fails only the last
            // check.
            if (string.IsNullOrEmpty(oldpass))
            {
                PopMessageView.Instance.ShowPopMessage("密码输入不能为空,请重新输入!");
                return false;
            }
            else if (string.IsNullOrEmpty(newPass))
            {
                PopMessageView.Instance.ShowPopMessage("新密码输入不能为空,请重新输入");
                return false;
            }
            else if (string.IsNullOrEmpty(surePass))
            {
                PopMessageView.Instance.ShowPopMessage("确认密码输入不能为空,请重新输入");
                return false;
            }
            else if (newPass.Length < 6)
            {
                PopMessageView.Instance.ShowPopMessage(string.Format("新密码长度最少为{0}个字符!", 6));
                return false;
            }
            else if (newPass.Length > 20)
            {
                PopMessageView.Instance.ShowPopMessage(string.Format("密码长度最多为{0}个字符!", 20));
                return false;
            }
            else if (!newPass.Equals(surePass))
            {
                PopMessageView.Instance.ShowPopMessage("确认密码和新密码不一致，请重新输入");
                return false;
            }
            return true;
        }

        void AddListen()
        {
            // Subscribes once from Init; paired with RemoveListen in OnDestroy.
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_ModifyUserInfoResult_Event, HandlerModifyResultEvent);
        }

        void RemoveListen()
        {
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_ModifyUserInfoResult_Event, HandlerModifyResultEvent);
        }

        void HandlerModifyResultEvent(EventHandleModel.IEvent evt)
        {
            // Any event that is not a HNHallModifyUserInfoResultEvent becomes null here, and the
            // later member access would throw.
            HNHallModifyUserInfoResultEvent res = evt as HNHallModifyUserInfoResultEvent;
            // The fields are emptied every time this handler runs, before the type and isSubmiting
            // checks.
            Clear();
            if (res.MotifyType == ModifyType.ModifyPsd)
            {
                if (isSubmiting)
                {
                    isSubmiting = false;
                    ModifyPsdResult(res.Result);
                }
            }
        }

        void ModifyPsdResult(bool Result)
        {
            // Defaults to the failure text; a true Result switches to the success text and
            // replaces MD5Pass, which SubmitOldPass checks later. The waiting tip is hidden in
            // both cases.
            string tip = "修改密码失败";
            if (Result)
            {
                tip = "修改密码成功";
                GameController.Instance.UserContent.Detail.MD5Pass = HNEnctryptTools.MD5Encrypt(newPass);
            }
            TextTipView.Instance.Hide();
            PopMessageView.Instance.ShowPopMessage(tip);
        }

    }
}
