/*
 * A password-reset panel. Awake looks up its widgets by fixed child paths, and OnEnable attaches
 * the input and button handlers. Text typed into the two fields is cached in newPass and surePass,
 * and the confirm button checks those cached values. SetValues must be called before confirming,
 * because the request URL is built from phoneNum, account and code. The server reply is parsed as
 * JSON, and every UI update is sent through Loom to the main thread; an "rs" of "0" shows success
 * and hides the panel.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using ClientPlat;
using MiniJSON;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    public class UIResetPassword : MonoBehaviour
    {
        private RectTransform bg;
        private Text TextName;
        private InputField NewPassInputField;
        private InputField SurePassInputField;
        private Button CloseButton;
        private Button SureButton;
        /// <summary>
        /// These mirror the two input fields through onValueChanged, and all validation reads these
        /// copies rather than the InputFields themselves.
        /// </summary>
        private string newPass;
        private string surePass;
        private Image imageBlur;
        private Sprite blurBK;

        public Sprite BlurBK
        {
            get
            {
                return blurBK;
            }
            // The setter writes to imageBlur, which is only assigned once Awake has run FindChild.
            set
            {
                blurBK = value;
                imageBlur.sprite = blurBK;
            }
        }

        public string phoneNum;
        public string account;
        public string code;
        private static CallBack agm;

        void Awake()
        {
            FindChild();
        }

        /// <summary>
        /// The paths are fixed, so if a renamed or missing child makes Find return null,
        /// GetComponent throws here.
        /// </summary>
        private void FindChild()
        {
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            bg = transform.Find("bg").GetComponent<RectTransform>();
            TextName = bg.Find("InputPanel/Text").GetComponent<Text>();
            NewPassInputField = bg.Find("InputPanel/NewPassInputField").GetComponent<InputField>();
            SurePassInputField = bg.Find("InputPanel/SurePassInputField").GetComponent<InputField>();
            CloseButton = bg.Find("CloseButton").GetComponent<Button>();
            SureButton = bg.Find("SureButton").GetComponent<Button>();

        }

        private void OnEnable()
        {
            Init();
        }

        /// <summary>
        /// Each handler is removed before it is added, so enabling the panel again does not
        /// register it twice. A duplicate Sure handler would send two reset requests per click.
        /// </summary>
        private void Init()
        {
            NewPassInputField.onValueChanged.RemoveListener(SaveNewPass);
            NewPassInputField.onValueChanged.AddListener(SaveNewPass);
            SurePassInputField.onValueChanged.RemoveListener(SaveSurePass);
            SurePassInputField.onValueChanged.AddListener(SaveSurePass);
            SurePassInputField.onEndEdit.RemoveListener(SubmitSurePass);
            SurePassInputField.onEndEdit.AddListener(SubmitSurePass);
            CloseButton.onClick.RemoveListener(Close);
            CloseButton.onClick.AddListener(Close);
            SureButton.onClick.RemoveListener(Sure);
            SureButton.onClick.AddListener(Sure);
        }

        private void SaveNewPass(string pass)
        {
            if (string.IsNullOrEmpty(pass))
            {
                this.newPass = string.Empty;
                return;
            }
            this.newPass = pass;
        }

        private void SaveSurePass(string pass)
        {
            this.surePass = pass;
        }

        /// <summary>
        /// This runs when editing of the confirm field ends. A blank entry skips the check, so
        /// leaving the field empty raises no popup.
        /// </summary>
        private void SubmitSurePass(string pass)
        {
            if (string.IsNullOrEmpty(pass))
            {
                return;
            }
            SaveSurePass(pass);
            if (!newPass.Equals(surePass))
            {
                PopMessageView.Instance.ShowPopMessage("确认密码和新密码不一样，请检查并重新输入!");
            }
        }

        private void Close()
        {
            this.gameObject.SetActive(false);
        }

        private void Sure()
        {
            ModifyPass();
        }

        /// <summary>
        /// The list needs at least three entries, in the order phone, account and code. A shorter
        /// list throws when it is indexed.
        /// </summary>
        public void SetValues(List<string> values)
        {
            phoneNum = values[0];
            account = values[1];
            code = values[2];
            TextName.text ="您的账号是:" + account;
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        private void ModifyPass()
        {
            // Empty input is rejected first, so the mismatch check only ever compares non-empty
            // values.
            if (string.IsNullOrEmpty(newPass) || string.IsNullOrEmpty(surePass))
            {
                PopMessageView.Instance.ShowPopMessage("输入的密码不能为空");
                return;
            }
            if (!newPass.Equals(surePass))
            {
                PopMessageView.Instance.ShowPopMessage("确认密码和新密码不一样，请检查并重新输入!");
                return;
            }
            string url = WebConfig.Instance.ResetPasswordUrl(phoneNum,account,code);
            HNHttpDwon d = HNHttpDwon.DoPost(url, RequestChangeCallBack);
            // Only the MD5 hash of the confirmed password is posted. At this point it is known to
            // equal newPass.
            d.AddPostParam("Pwd", HNEnctryptTools.MD5Encrypt(surePass));
            d.StartDown();
        }

        /// <summary>
        /// 更改密码结果
        /// </summary>
        /// <param name="down"></param>
        private void RequestChangeCallBack(HNHttpDwon down)
        {
            // On a transport error the method returns before the tip view is hidden or any message
            // is shown.
            if (down.HaveError)
            {
                Debug.LogError("收到的包有异常");
                return;
            }
			// The callback may run off the main thread, so Unity UI calls are queued through Loom.
			Loom.DispatchToMainThread(TextTipView.Instance.Hide,false, true);
            try
            {
                string reString = down.GetResponseText();
                Dictionary<string, object> respone = HNJson.Deserialize(reString) as Dictionary<string, object>;
                // If the "rs" or "msg" key is missing, or the reply is not a JSON object, an
                // exception is thrown. The catch below only logs it.
                object rs = respone["rs"];
                object ms = respone["msg"];
                // The reply code is compared as text, so a numeric zero and the string "0" both
                // count as success.
                if (rs.ToString() == "0")
                {
					Loom.DispatchToMainThread(delegate { PopMessageView.Instance.ShowPopMessage("修改密码成功!", 1); },false, true);
					Loom.DispatchToMainThread(delegate { this.gameObject.SetActive(false); }, false, true);
                }
                else
                {
					// On failure the server's msg text is shown, and the panel stays open so the
					// user can retry.
					Loom.DispatchToMainThread(delegate { PopMessageView.Instance.ShowPopMessage(ms.ToString(), 1); },false, true);
                }
            }
            catch (Exception e)
            {
                HNLogger.Log(e.Message + "\n\n" + e.StackTrace);
            }
        }


    }
}
