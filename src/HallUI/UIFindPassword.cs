/*
 * Password recovery dialog. The phone number and the verification code are captured when their
 * fields finish editing. Requesting a code checks the phone and account, sends an HTTP GET to the
 * reset URL from WebConfig, and starts a 60 second countdown on the code button when the JSON
 * reply has rs equal to "0". Confirming sends the phone, account and code to the check URL and, on
 * success, passes the three values to LoginUI.CheckSucess. UI changes from the HTTP callbacks go
 * through Loom.DispatchToMainThread.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientPlat;
using Tools;
using System;
namespace HallUI
{
    public class UIFindPassword : MonoBehaviour
    {
        RectTransform bg;
        InputField PhoneInputField;
        InputField AccountInputField;
        InputField VerifyCodeInputField;
        Button GetCodeButton;
        Text TimeCountText;
        Button SureButton;
        Button CloseButon;
        public UILoginHallControl LoginUI;
        /// <summary>
        /// Filled only by PhoneInputField's onEndEdit, not read from the field directly.
        /// </summary>
        string Phonestr = null;
        string Account = null;
        string code = null;
      
        Image imageBlur;

        public Sprite BlurBK
        {
            get { return blurBK; }
            // Setting BlurBK also puts the sprite on the background Image, so FindChild must
            // already have run in Awake.
            set { blurBK = value;
            imageBlur.sprite = blurBK;
            }
        }
        Sprite blurBK;

        void Awake()
        {
            FindChild();
        }
        void FindChild()
        {

            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            bg = transform.Find("bg").GetComponent<RectTransform>();
            PhoneInputField = bg.Find("InputPanel/PhoneInputField").GetComponent<InputField>();
            AccountInputField = bg.Find("InputPanel/AccountInputField").GetComponent<InputField>();
            VerifyCodeInputField = bg.Find("InputPanel/VerifyCodeInputField").GetComponent<InputField>();
            GetCodeButton = bg.Find("InputPanel/GetCodeButton").GetComponent<Button>();
            TimeCountText = GetCodeButton.transform.Find("TimeCount").GetComponent<Text>();
            TimeCountText.text = "获取校验码";
            SureButton = bg.Find("SureButton").GetComponent<Button>();
            CloseButon = bg.Find("CloseButton").GetComponent<Button>();
        }
        // Use this for initialization
        void Start()
        {
            // Listeners are attached in Start, after Awake has found all the controls.
            Init();
        }

        void Init()
        {
            VerifyCodeInputField.onEndEdit.AddListener(SubmitVerifyCode);
            PhoneInputField.onEndEdit.AddListener(SubmitPhoneNum);
            GetCodeButton.onClick.AddListener(RequestVerifyCode);
            SureButton.onClick.AddListener(RequestChangePassword);
            CloseButon.onClick.AddListener(CloseWindow);
        }
        #region 输入检查
        void SubmitPhoneNum(string Phone)
        {
            Phonestr = Phone;
        }
        /// <summary>
        /// Returns false and shows the reason when the stored phone is empty or fails
        /// HNRegularTools.IsHandset.
        /// </summary>
        bool CheckPhoneNum()
        {
            if (string.IsNullOrEmpty(Phonestr))
            {
                PopMessageView.Instance.ShowPopMessage("手机号码输入不能为空，请重新输入!");
                return false;
            }
            if (!HNRegularTools.IsHandset(Phonestr))
            {
                PopMessageView.Instance.ShowPopMessage("手机号码输入有误，请确认后重新输入!");
                return false;
            }
            return true;
        }
        bool CheckAccount()
        {

            // The account is read straight from its field, unlike the phone number.
            if (string.IsNullOrEmpty(AccountInputField.text))
            {
                PopMessageView.Instance.ShowPopMessage("账号输入不能为空，请重新输入!");
                return false;
            }
            return true;
        }
        void SubmitVerifyCode(string code)
        {
            // An empty end-of-edit value leaves the previously stored code in place.
            if (string.IsNullOrEmpty(code))
            {
                return;
            }
            // Stored before the check, so RequestChangePassword sees the most recently entered
            // code.
            this.code = code;
            CheckVerifyCode();
        }
        bool CheckVerifyCode()
        {

            if (string.IsNullOrEmpty(code))
            {
                PopMessageView.Instance.ShowPopMessage("验证码输入不能为空，请重新输入!");
                return false;
            }
            return true;
        }
        #endregion

        void RequestVerifyCode()
        {
            if (string.IsNullOrEmpty(Phonestr))
            {
                PopMessageView.Instance.ShowPopMessage("请先输入手机号码!");
                return;
            }

            if (!CheckPhoneNum())
            {
                PopMessageView.Instance.ShowPopMessage("手机号异常，请重新输入");
                return;
            }
            if (!CheckAccount())
            {
                return;
            }
            // The tip stays up until RequestPhoneCallback hides it, on both success and failure.
            TextTipView.Instance.ShowTip("正在获取验证码，请稍后...", true);

            RequstSmsBindPhone(Phonestr);
        }
       public void RequstSmsBindPhone(string phoneStr)
        {
            // Both the phone number and the account text are put into the request URL.
            string url = HNSingleton<WebConfig>.Instance.GetResetPsdUrl(phoneStr, AccountInputField.text);

            HNHttpDwon.DoGet(url, RequestPhoneCallback).StartDown();
        }
        void RequestPhoneCallback(HNHttpDwon down)
        {
            // On a transport error the error is logged, the "please wait" tip is hidden and a
            // failure message is shown.
            if (down.HaveError)
            {
                UnityEngine.Debug.LogError("收到的包有异常");
                Loom.DispatchToMainThread(() =>
                {
                    TextTipView.Instance.Hide();
                    PopMessageView.Instance.ShowPopMessage("获取验证码失败，请检查网络后重试", 1f);
                });
            }
            else
            {
                Loom.DispatchToMainThread(TextTipView.Instance.Hide);
                try
                {
                    string msg = down.GetResponseText();
                    // The reply must be a JSON object with rs and msg keys. A non-object reply or
                    // a missing key throws, and the exception is only logged, so no popup is
                    // shown.
                    Dictionary<string, object> aa = MiniJSON.HNJson.Deserialize(msg) as Dictionary<string, object>;
                    object a0 = aa["rs"];
                    object ms = aa["msg"];
                    // rs equal to "0" means success; any other value shows the server's msg text.
                    if (a0.ToString() == "0")
                    {

                        Loom.DispatchToMainThread(() =>
                        {
                           
                            PopMessageView.Instance.ShowPopMessage("短信发送成功",1f);
                        });
                        // The countdown coroutine is also started through the main-thread
                        // dispatch, since it drives UI elements.
                        Loom.DispatchToMainThread(() => { StartCoroutine(TimeCount()); });

                    }
                    else
                    {
                        Loom.DispatchToMainThread(() =>
                        {

                            PopMessageView.Instance.ShowPopMessage(ms.ToString(), 1f);
                        });
                    }
                  
                }
                catch (Exception e)
                {
                    HNLogger.Log(e.Message + "/n/n" + e.StackTrace);
                }
                string msg_text = down.GetResponseText();
            }
        }
        IEnumerator TimeCount()
        {
           
            GetCodeButton.interactable = false;
            // Counts down by frame time and shows the truncated value, e.g. 59.7 left shows
            // "(59)". Once the count reaches zero or below, the button is enabled again and the
            // label reset.
            float TimeCountNum = 60f;
            TimeCountText.text = string.Format("({0})",TimeCountNum);
            while (TimeCountNum > 0)
            {
                TimeCountNum -= Time.deltaTime;
                TimeCountText.text = "(" + ((int)TimeCountNum).ToString() + ")";
                yield return new WaitForEndOfFrame();
            }
            GetCodeButton.interactable = true;
            TimeCountText.text = "获取校验码";
        }


        void RequestChangePassword()
        {
            // The checks use the stored phone and code values, while the URL takes the account and
            // code from the input fields.
            if (!CheckPhoneNum()) return;
            if (!CheckVerifyCode()) return;

            string url= HNSingleton<WebConfig>.Instance.CheckVerifyCodeUrl(Phonestr,AccountInputField.text,VerifyCodeInputField.text);


            HNHttpDwon.DoGet(url, RequestCheckCallBack).StartDown();
        }
        void RequestCheckCallBack(HNHttpDwon down)
        {
            // On a transport error only a log entry is written; no tip is hidden and no message is
            // shown.
            if (down.HaveError)
            {
                UnityEngine.Debug.LogError("收到的包有异常");
            }
            else
            {
                Loom.DispatchToMainThread(TextTipView.Instance.Hide);
                try
                {
                    string msg = down.GetResponseText();
                    Dictionary<string, object> aa = MiniJSON.HNJson.Deserialize(msg) as Dictionary<string, object>;
                    object a0 = aa["rs"];
                    object ms = aa["msg"];
                    if (a0.ToString() == "0")
                    {
                        // Values are passed in the order phone, account, verification code.
                        List<string> values = new List<string>();
                        values.Add(Phonestr);
                        values.Add(AccountInputField.text);
                        values.Add(VerifyCodeInputField.text);
                        Loom.DispatchToMainThread(() => { 
                        
                            LoginUI.CheckSucess(values); });

                    }
                    else
                    {
                        Loom.DispatchToMainThread(() =>
                        {

                            PopMessageView.Instance.ShowPopMessage(ms.ToString(), 1f);
                        });
                    }

                }
                catch (Exception e)
                {
                    HNLogger.Log(e.Message + "/n/n" + e.StackTrace);
                }
                string msg_text = down.GetResponseText();
            }
        }

        void CloseWindow()
        {
            gameObject.SetActive(false);
        }

        void OnEnable()
        {
            // Deactivating the GameObject stops its coroutines, so closing the dialog
            // mid-countdown leaves the button disabled. Re-enabling the dialog restarts the
            // countdown from 60 seconds.
            if (GetCodeButton != null && !GetCodeButton.interactable)
            {
                StartCoroutine(TimeCount());
            }
        }
    }
}
