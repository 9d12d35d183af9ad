/*
 * Validates a game account (entered twice), a recharge card number and a card password, then posts
 * them to the card-pay URL from WebConfig. Awake runs FindChild to bind the child widgets and hook
 * SureButton to Submit. Submit sends the request, clears the inputs and shows a waiting tip.
 * CardPayCallback later shows the server's message and opens the bank view, or shows an error
 * popup if the download failed.
 */
namespace HallUI
{
    using UnityEngine;
    using System.Collections.Generic;
    using Tools;


    using UnityEngine.UI;
    using MiniJSON;
    using ClientPlat;

    public class HNCardPayControl : MonoBehaviour
    {

        public InputField AccountInput;
        public InputField SureAccountInput;
        public InputField CardNoInput;
        public InputField CardPsdInput;
        InputField VerificationCodeInput;

        Text VerificationCodeText;

        Button ResetCodeButton;
        Button SubmitButton;

        void Awake()
        {
            FindChild();
        }

        /// <summary>
        /// Lookups are relative to this object, so renaming InputPanel, SureButton or any nested
        /// child makes Find return null and the following GetComponent throw. The public inputs are
        /// overwritten here whatever the Inspector held.
        /// </summary>
        void FindChild(){
            Transform inputPanelTs=transform.Find("InputPanel");
            AccountInput=inputPanelTs.Find("Account/InputField").GetComponent<InputField>();
            SureAccountInput=inputPanelTs.Find("SureAccount/InputField").GetComponent<InputField>();
            CardNoInput=inputPanelTs.Find("CardNo/InputField").GetComponent<InputField>();
            CardPsdInput=inputPanelTs.Find("CardPsd/InputField").GetComponent<InputField>();

            Transform verificationCodeTs=inputPanelTs.Find("VerificationCode");
            VerificationCodeInput=verificationCodeTs.Find("InputField").GetComponent<InputField>();
            VerificationCodeText=verificationCodeTs.Find("code").GetComponent<Text>();
            ResetCodeButton=verificationCodeTs.Find("RestButton").GetComponent<Button>();

            SubmitButton=transform.Find("SureButton").GetComponent<Button>();
            SubmitButton.onClick.AddListener(Submit);
        }

        /// <summary>
        /// Checks stop at the first failure with a popup: empty account, mismatched confirmation,
        /// empty card number, empty password.
        /// </summary>
        void Submit(){
            string account=AccountInput.text;
            if(string.IsNullOrEmpty(account)){
                PopMessageView.Instance.ShowPopMessage("请输入游戏帐号");
                return ;
            }
            string sureAccount=SureAccountInput.text;
            // Equals is ordinal and case-sensitive, so "abc" against "ABC", or a trailing space,
            // is rejected.
            if(!account.Equals(sureAccount)){
                PopMessageView.Instance.ShowPopMessage("游戏帐号和确认游戏帐号输入不一致,请重新输入");
                return ;
            }

            string cardNo=CardNoInput.text;
            if(string.IsNullOrEmpty(cardNo)){
                PopMessageView.Instance.ShowPopMessage("请输入充值卡卡号!");
                return ;
            }

            string cardPsd=CardPsdInput.text;

            if(string.IsNullOrEmpty(cardPsd)){
                PopMessageView.Instance.ShowPopMessage("请输入充值卡密码!");
                return ;
            }

            RequestCardPay(account,cardNo,cardPsd);
            // Inputs are cleared as soon as the request starts, before any reply arrives.
            Reset();
            TextTipView.Instance.ShowTip("正在充值,请稍后...",10);
        }

        /// <summary>
        /// The reply for this request, tagged "cardPay", goes to CardPayCallback, and the four form
        /// fields are added before StartDown is called.
        /// </summary>
        void RequestCardPay(string userName,string cardNo,string cardPwd){
            string url=HNSingleton<WebConfig>.Instance.GetCardPayUrl();
            HNHttpDwon http=HNHttpDwon.DoPost(url,CardPayCallback);
            http.Tag="cardPay";
            http.AddPostParam("type","cardPay");
            http.AddPostParam("userName",userName);
            http.AddPostParam("cardNo",cardNo);
            http.AddPostParam("cardPwd",cardPwd);
            http.StartDown();
        }

        /// <summary>
        /// A failed download shows only the generic popup. Otherwise the body must be a JSON object
        /// holding "rs" and "msg": if it is not an object, the cast yields null and the indexing
        /// throws. The message and OpenBank follow whatever "rs" holds.
        /// </summary>
        void CardPayCallback(HNHttpDwon down){
            if(down.HaveError){
                Loom.DispatchToMainThread(()=>{
                PopMessageView.Instance.ShowPopMessage("充值异常,请联系客服!");
                return;
                },false,true);
                return;
            }
            string responseStr=down.GetResponseText();
            Dictionary<string,object> responseDic = HNJson.Deserialize(responseStr) as Dictionary<string,object>;
            long rs=(long)responseDic["rs"];
            string msg=(string)responseDic["msg"];
            // Both UI calls go through Loom.DispatchToMainThread rather than running in the
            // callback itself, and the popup comes before OpenBank.
            Loom.DispatchToMainThread(()=>{
                PopMessageView.Instance.ShowPopMessage(msg);
                HallUIControl.Instance.OpenBank();
                return ;
            },false,true);
            
        }

        /// <summary>
        /// The verification code input is not cleared here.
        /// </summary>
        void Reset(){
            AccountInput.text=string.Empty;                
            SureAccountInput.text=string.Empty;                
            CardNoInput.text=string.Empty;                
            CardPsdInput.text=string.Empty;                
        }

        public void Show(){
            
        }

        static CallBack _askCallBack;
    }
}
