/*
 * Runs a two-step password-reset panel. On the Check node, OnSendFindPsdSmsClick asks UserContent
 * to send a reset SMS. OnCheckCodeClick then stores phone, account and code in an Authentication
 * struct, marks it checked, and asks the server to verify the code. On the Set node,
 * OnResetPasswordClick compares the new password typed twice, hashes it with MD5, and, only while
 * the struct is checked, sends all four values to RequestPasswordMotify. OnEnable shows exactly
 * one of the two nodes, chosen by _Checked. HTTP callbacks send UI work through Loom to the main
 * thread, and ShowStatus here only writes to the Unity log.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Tools;
using MiniJSON;

namespace UserInterface
{
    /// <summary>
    /// Value type kept in a field of UIUserSecurity. Calling Reset or Check on that field changes
    /// the stored values in place, not a copy.
    /// </summary>
    internal struct Authentication
    {
        public string _UserPhone;
        public string _UserAccount;
        public string _UserCode;
        public bool _Checked;
        public string _UserPsd;

        /// <summary>
        /// Sets the strings to empty rather than null, and clears _Checked so the next OnEnable
        /// shows the Check node.
        /// </summary>
        public void Reset()
        {
            _UserPhone = string.Empty;
            _UserAccount = string.Empty;
            _UserCode = string.Empty;
            _UserPsd = string.Empty;

            _Checked = false;
        }

        /// <summary>
        /// Sets _Checked and returns true without reading the fields. msg is left as the caller
        /// passed it.
        /// </summary>
        public bool Check(ref string msg)
        {
            _Checked = true;
            return true;
        }


    }
    public class UIUserSecurity : RichBehaver
    {
        UserContent _Content = null;
        Transform _NodeCheck = null;
        Transform _NodeSet = null;
        Authentication _Authentication = new Authentication();

        /// <summary>
        /// The default struct has null strings, so Reset runs here to start them empty.
        /// </summary>
        public UIUserSecurity() {
            _Authentication.Reset();
        }
        void Awake()
        {
            _NodeCheck = SearchChild<Transform>(transform, "Check");
            _NodeSet = SearchChild<Transform>(transform, "Set");

            BindButtonClick(_NodeCheck, "send (1)", OnSendFindPsdSmsClick);
            BindButtonClick(_NodeCheck, "send (2)", OnCheckCodeClick);
            
            // Gets the same kind of UserContent that UILogin uses, looked up by
            // GameContentID.kUserContent.
            _Content = GameController.Instance.GetContent<UserContent>(GameContentID.kUserContent);
        }

        void OnStart()
        {
            
        }

        /// <summary>
        /// Unity runs Awake before the first OnEnable, so both nodes are already found. _Checked
        /// picks which one shows: false shows Check, true shows Set.
        /// </summary>
        void OnEnable()
        {
            _NodeCheck.gameObject.SetActive(!_Authentication._Checked);
            _NodeSet.gameObject.SetActive(_Authentication._Checked);
        }

        void OnResetPasswordClick()
        {
            var inputField1 = SearchChild<InputField>(_NodeSet, "InputField (7)");
            var inputField2 = SearchChild<InputField>(_NodeSet, "InputField (6)");
            if (inputField1 != null && inputField2 != null)
            {
                string str = inputField1.text;
                string str2 = inputField2.text;
                // A mismatch such as "abc" against "abd" stops here with only a log line. If
                // either field is missing, the comparison is skipped and the earlier _UserPsd
                // stays.
                if (str.CompareTo(str2) != 0)
                {
                    ShowStatus("两次输入密码不一致");
                    return;
                }
                else
                    _Authentication._UserPsd = HNEnctryptTools.MD5Encrypt(str);
            }

            if (_Authentication._Checked)
            {
                // Sends the phone, account and code stored by OnCheckCodeClick, together with the
                // hashed password.
                _Content.RequestPasswordMotify(_Authentication._UserPhone, _Authentication._UserAccount, _Authentication._UserCode, _Authentication._UserPsd, RequestChangeCallBack);
            }
        }

        /// <summary>
        /// For any reply without a transport error, it first queues TextTipView to hide. When rs is
        /// "0", the popup and hiding the panel are queued to the main thread, while
        /// _Authentication.Reset runs at once on the calling thread. The next opening then starts
        /// again at the Check node.
        /// </summary>
        void RequestChangeCallBack(Tools.HNHttpDwon down)
        {
            if (down.HaveError)
            {
                Loom.DispatchToMainThread(() => 
                {
                    ShowStatus("收到的包有异常");
                }, false);
            }
            else
            {
                Loom.DispatchToMainThread(TextTipView.Instance.Hide, false);
                try
                {
                    string ss = down.GetResponseText();
                    var GetList = MiniJSON.HNJson.Deserialize(ss) as Dictionary<string, object>;
                    var rs = GetList["rs"];
                    var ms = GetList["msg"];
                    if (rs.ToString() == "0")
                    {
                        Loom.DispatchToMainThread(() => 
                        {
                            PopMessageView.Instance.ShowPopMessage("修改密码成功!", 1f);
                        }, false);
                        List<string> lst = new List<string>();
                        

                        Loom.DispatchToMainThread(() => 
                        {
                            this.gameObject.SetActive(false);
                        }, false);
                        _Authentication.Reset();
                    }
                    else
                    {
                        Loom.DispatchToMainThread(() => 
                        {
                            PopMessageView.Instance.ShowPopMessage(ms.ToString(), 1f);
                        }, false);
                    }
                }
                catch (System.Exception e)
                {
                    HNLogger.Log(e.Message + "/n/n" + e.StackTrace);
                }
            }
        }

        /// <summary>
        /// Check is called before the request is sent, so _Checked becomes true at click time, not
        /// when OnCheckCodeCallBack receives the server's answer.
        /// </summary>
        void OnCheckCodeClick()
        {
            var inputField1 = SearchChild<InputField>(_NodeCheck, "InputField (6)");
            var inputField2 = SearchChild<InputField>(_NodeCheck, "InputField (7)");
            var inputField3 = SearchChild<InputField>(_NodeCheck, "InputField (8)");
            if (inputField1 != null && inputField2 != null && inputField3 != null)
            {
                _Authentication._UserPhone = inputField1.text;
                _Authentication._UserAccount = inputField2.text;
                _Authentication._UserCode = inputField3.text;

                string detail = string.Empty;
                if (_Authentication.Check(ref detail))
                {
                    _Content.RequestResetPasswordCodeCheck(_Authentication._UserPhone, _Authentication._UserAccount, _Authentication._UserCode, OnCheckCodeCallBack);
                }
            }
        }

        /// <summary>
        /// An error, a non-zero rs or an exception only produces a log line. A reply with rs "0"
        /// takes no action here.
        /// </summary>
        void OnCheckCodeCallBack(Tools.HNHttpDwon down)
        {
            if (down.HaveError)
            {
                Loom.DispatchToMainThread(() =>
                {
                    ShowStatus("请求验证码失败");
                }, false);
            }
            else
            {
                try
                {
                    string ss = down.GetResponseText();
                    var GetList = MiniJSON.HNJson.Deserialize(ss) as Dictionary<string, object>;
                    var rs = GetList["rs"];
                    var ms = GetList["msg"];
                    if (rs.ToString() == "0")
                    {

                    }
                    else
                    {
                        Loom.DispatchToMainThread(() =>
                        {
                            ShowStatus("请求验证码失败");
                        }, false);
                    }
                }
                catch (System.Exception e)
                {
                    HNLogger.Log(e.Message + "/n/n" + e.StackTrace);
                }
                string msg = down.GetResponseText();
            }
        }

        void Switch2Set()
        {
            if (!_Authentication._Checked)
            {
                return;
            }
        }

        /// <summary>
        /// Writes only to the Unity log, so none of this panel's status messages appear on screen.
        /// </summary>
        void ShowStatus(string msg)
        {
            Debug.Log(msg);
        }

        /// <summary>
        /// Sends the reset SMS only when the phone field exists and both phone and account are
        /// non-empty. Nothing is shown otherwise.
        /// </summary>
        void OnSendFindPsdSmsClick()
        {
            var inputField1 = SearchChild<InputField>(_NodeCheck, "InputField (6)");
            var inputField2 = SearchChild<InputField>(_NodeCheck, "InputField (7)");

            if (inputField1 != null && !string.IsNullOrEmpty(inputField1.text) && !string.IsNullOrEmpty(inputField2.text))
            {
                _Content.RequstResetSms(inputField1.text, inputField2.text, RequestResetPsdSmsCallback);
            }
        }

        /// <summary>
        /// Follows the same rs/msg pattern as RequestChangeCallBack. Both the success and failure
        /// texts end up in the log through ShowStatus.
        /// </summary>
        void RequestResetPsdSmsCallback(Tools.HNHttpDwon down)
        {
            if (down.HaveError)
            {
                Loom.DispatchToMainThread(() =>
                {
                    ShowStatus("收到的包有异常");
                }, false);
            }
            else
            {
                try
                {
                    string ss = down.GetResponseText();
                    var GetList = MiniJSON.HNJson.Deserialize(ss) as Dictionary<string, object>;
                    var rs = GetList["rs"];
                    var ms = GetList["msg"];
                    if (rs.ToString() == "0")
                    {
                        Loom.DispatchToMainThread(() =>
                        {
                            ShowStatus("短信发送成功");
                        }, false);
                    }
                    else
                    {
                        Loom.DispatchToMainThread(() =>
                        {
                            ShowStatus(ms.ToString());
                        }, false);
                    }
                }
                catch(System.Exception e)
                {
                    Loom.DispatchToMainThread(() => 
                    {
                        ShowStatus(e.Message + "/n" + e.StackTrace);
                    }, false);
                }
            }
        }


    }
}
