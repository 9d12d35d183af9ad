/*
 * Runs the phone-binding dialog. The user enters a phone number and a verification code, asks for
 * an SMS code over HTTP, and then submits the bind through the PersonalCenter singleton. Phone and
 * code text are cached from end-edit events and checked on submit, while a coroutine countdown
 * locks the get-code button for 60 ticks. Server replies arrive in callbacks that push their UI
 * work through Loom.DispatchToMainThread. Closing either reactivates historyWindow or clears
 * HallUIControl's OnPropWindow flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using MiniJSON;
using Tools;

namespace HallUI
{
    public class BindPhoneWindow : MonoBehaviour
    {
        RectTransform bg;

        InputField PhoneInputField;

        InputField VerifyCodeInputField;

        Button GetCodeButton;

        Text TimeCountText;

        Button SureButton;

        Button CloseButon;

        /// <summary>
        /// Phone text from the last end-edit; both the SMS request and the bind request read it.
        /// </summary>
        string Phonestr;

        string VerifyCode;

        /// <summary>
        /// Verification code from the last non-empty end-edit; RequestBindPhone parses it with
        /// uint.Parse, so it must be decimal digits within uint range.
        /// </summary>
        string code;

        /// <summary>
        /// Optional window to reactivate when this one closes; when null, closing sets OnPropWindow
        /// to false instead.
        /// </summary>
        public GameObject historyWindow;

        Image imageBlur;

        Sprite blurBK;

        public Sprite BlurBK
        {
            get
            {
                return blurBK;
            }
            // imageBlur is assigned in Awake, so setting this before Awake has run would
            // dereference a null reference.
            set
            {
                blurBK = value;
                imageBlur.sprite = blurBK;
            }
        }

        /// <summary>
        /// Child lookups happen in Awake because OnEnable, which runs before Start, already uses bg
        /// and GetCodeButton.
        /// </summary>
        void Awake()
        {
            FindChild();
        }

        void FindChild()
        {
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            bg = transform.Find("bg").GetComponent<RectTransform>();

            PhoneInputField = bg.Find("InputPanel/PhoneInputField").GetComponent<InputField>();

            VerifyCodeInputField = bg.Find("InputPanel/VerifyCodeInputField").GetComponent<InputField>();
            GetCodeButton = bg.Find("InputPanel/GetCodeButton").GetComponent<Button>();

            TimeCountText = GetCodeButton.transform.Find("TimeCount").GetComponent<Text>();
            TimeCountText.text = "获取校验码";

            SureButton = bg.Find("SureButton").GetComponent<Button>();
            CloseButon = bg.Find("CloseButton").GetComponent<Button>();
            // Clicking the blurred backdrop closes the window the same way the close button does.
            imageBlur.GetComponent<Button>().onClick.AddListener(CloseWindow);
        }

        void Start()
        {
            Init();
        }

        void OnEnable()
        {
            // The panel grows from zero to full size over half a second; the backdrop button stays
            // disabled until the tween completes, so a backdrop click cannot close the window
            // mid-animation.
            bg.localScale = Vector3.zero;
            bg.DOScale(Vector3.one, 0.5f).OnComplete(DisableGameMove);
            imageBlur.GetComponent<Button>().interactable = false;
            // A countdown stopped by closing the window starts again when it is shown.
            if (!GetCodeButton.interactable)
            {
                // Unity stops coroutines when a GameObject is deactivated, so without this the
                // button would stay non-interactable; the restarted countdown begins again at 60,
                // not where it left off.
                StartCoroutine(TimeCount());
            }
        }

        void DisableGameMove()
        {
            HallUIControl.Instance.OnPropWindow = true;
            imageBlur.GetComponent<Button>().interactable = true;
        }

        /// <summary>
        /// Called from Start, so the listeners are added once per component lifetime rather than on
        /// every enable.
        /// </summary>
        void Init()
        {
            VerifyCodeInputField.onEndEdit.AddListener(SubmitVerifyCode);
            PhoneInputField.onEndEdit.AddListener(SubmitPhoneNum);
            GetCodeButton.onClick.AddListener(RequestVerifyCode);
            SureButton.onClick.AddListener(RequestBindPhone);
            CloseButon.onClick.AddListener(CloseWindow);
        }

        void SubmitPhoneNum(string Phone)
        {
            Phonestr = Phone;
        }

        /// <summary>
        /// Shows a message and returns false for an empty number first, then for a number that
        /// HNRegularTools.IsHandset rejects.
        /// </summary>
        private bool CheckPhoneNum()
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

        /// <summary>
        /// An empty end-edit returns early, leaving any previously stored code in place.
        /// </summary>
        void SubmitVerifyCode(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return;
            }

            this.code = code;
            CheckVerifyCode();
        }

        private bool CheckVerifyCode()
        {
            if (string.IsNullOrEmpty(code))
            {
                PopMessageView.Instance.ShowPopMessage("验证码输入不能为空，请重新输入!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The countdown starts as soon as the request is sent, whatever the server later replies.
        /// </summary>
        void RequestVerifyCode()
        {
            CheckPhoneNum();
            if (string.IsNullOrEmpty(Phonestr))
            {
                PopMessageView.Instance.ShowPopMessage("请先输入手机号码!");
                return;
            }
            TextTipView.Instance.ShowTip("正在获取验证码，请稍后...", true);
            RequstSmsBindPhone(Phonestr);
            StartCoroutine(TimeCount());
        }

        /// <summary>
        /// Gets the URL for the number from WebConfig and starts an HTTP GET whose reply goes to
        /// RequestPhoneCallback.
        /// </summary>
        public void RequstSmsBindPhone(string phoneStr)
        {
            string url = Tools.HNSingleton<ClientPlat.WebConfig>.Instance.GetPhoneBindUrl(phoneStr);
            HNHttpDwon.DoGet(url, RequestPhoneCallback).StartDown();
        }

        /// <summary>
        /// The loading tip is hidden on both the error path and the normal path. On the normal
        /// path, rs "0" shows the sent message, rs "2" shows the busy message, and any other value
        /// shows the server's msg text. A missing key or a reply that is not a JSON object throws
        /// inside the try and is only logged.
        /// </summary>
        private void RequestPhoneCallback(HNHttpDwon down)
        {
            if (down.HaveError) //收到数据异常
            {
                Debug.LogError("收到的包有异常");
                Loom.DispatchToMainThread(TextTipView.Instance.Hide);
                return;
            }
            Loom.DispatchToMainThread(TextTipView.Instance.Hide);
            try
            {
                string msg = down.GetResponseText();
                Dictionary<string, object> dict = HNJson.Deserialize(msg) as Dictionary<string, object>;
                object rs = dict["rs"];
                object ms = dict["msg"];
                if (rs.ToString() == "0")
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage("短信发送成功", 1f);
                    });
                }
                else if (rs.ToString() == "2")
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage("服务器繁忙", 1f);
                    });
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
          string result = down.GetResponseText();
        }
        
        /// <summary>
        /// CheckPhoneNum runs first, so a bad number is reported before an empty code; BindResult
        /// is registered before the request goes out so the reply reaches this window.
        /// </summary>
        void RequestBindPhone()
        {
            if (CheckPhoneNum() && CheckVerifyCode())
            {
                HNSingleton<ClientPlat.PersonalCenter>.Instance.AddBingCallback(BindResult);
                HNSingleton<ClientPlat.PersonalCenter>.Instance.BindPhoneNumber(true, Phonestr, uint.Parse(code));
            }
        }

        /// <summary>
        /// Counts down from 60. Each frame adds Time.deltaTime to t until t reaches 1, then the
        /// count drops by one and t resets to 0, discarding any overshoot. At 60 fps roughly 60
        /// frames pass per tick, so the label goes 60, 59, … 0 over about a minute before the
        /// button is enabled again.
        /// </summary>
        IEnumerator TimeCount()
        {
            GetCodeButton.interactable = false;
            int TimeCountNum = 60;
            TimeCountText.text = string.Format("({0}) 获取校验码", TimeCountNum);
            float t = 0;
            while (TimeCountNum > 0)
            {
                while(t < 1)
                {
                    t += Time.deltaTime;
                    yield return new WaitForEndOfFrame();
                }

                if (t > 1)
                {
                    if (TimeCountNum > 0)
                    {
                        TimeCountNum--;
                        TimeCountText.text = string.Format("({0}) 获取校验码", TimeCountNum);
                        t = 0;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            GetCodeButton.interactable = true;
            TimeCountText.text = "获取校验码";
        }

        /// <summary>
        /// Stores the code, removes the verify-code callback from PersonalCenter and hides the
        /// loading tip on the main thread.
        /// </summary>
        void SaveVerifyCode(string code)
        {
            VerifyCode = code;
            HNSingleton<ClientPlat.PersonalCenter>.Instance.ClearVerifyCodeCallback();
            Loom.DispatchToMainThread(TextTipView.Instance.Hide);
        }

        /// <summary>
        /// Judging by the state updates below, type 1 is a bind and type 0 an unbind. Result 0 is
        /// success, 2 has a type-specific failure text, and any other result reports a failed
        /// verification code. Any other type keeps the unknown-error text.
        /// </summary>
        void BindResult(uint type, uint result)
        {
            string tip = "未知错误";
            if(type == 1)
            {
                if(result == 0)
                {
                    tip = "绑定成功";
                }
                else if(result == 2)
                {
                    tip = "绑定失败，该手机已被其他账号绑定";
                }
                else
                {
                    tip = "验证码不通过";
                }
            }
            else if(type == 0)
            {
                if(result == 0)
                {
                    tip = "绑定成功";
                }
                else if(result == 2)
                {
                    tip = "该手机未绑定";
                }
                else
                {
                    tip = "验证码不通过";
                }
            }

            UserInterface.UserInfo detail = GameController.Instance.UserContent.Detail;
            // Only a successful bind or unbind changes the bound state.
            if (result == 0)
            {
                detail.IsPhoneBind = (type == 1);
            }
            // Removes the bind callback; RequestBindPhone adds it again before each request.
            HNSingleton<ClientPlat.PersonalCenter>.Instance.ClearBingCallback();

            // A successful bind stores the number cached at submit time, and a successful unbind
            // empties it.
            if (type == 1 && result == 0)
            {
                detail.PhoneNum = Phonestr;
            }

            if(type == 0 && result == 0)
            {
                detail.PhoneNum = string.Empty;
            }

            // The message and the close both run on the main thread, and the window closes
            // whatever the result.
            Loom.DispatchToMainThread(() =>
            {
                PopMessageView.Instance.ShowPopMessage(tip);
                CloseWindow();
            });
        }

        /// <summary>
        /// Returning to historyWindow keeps OnPropWindow true while that window shows; with no
        /// history window the flag is cleared.
        /// </summary>
        void CloseWindow()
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
    }
}
