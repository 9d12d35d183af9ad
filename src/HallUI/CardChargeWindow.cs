/*
 * Redeems a prepaid recharge card. The card number and password are checked locally and sent
 * through ChargeLogic, and the outcome returns as a ChargeCardInput_Event from EventCenter,
 * handled only while the window is enabled. Success adds the reported amount to the user's bank
 * money, and every result clears both inputs and hides the loading tip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using EventHandleModel;
using Tools;

namespace HallUI
{
    public class CardChargeWindow : MonoBehaviour
    {
        InputField IdInputField;
        InputField passwordInputField;
        Button closeButton;
        Button sureButton;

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
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            IdInputField = transform.Find("bg/InputPanel/AccountInputField").GetComponent<InputField>();
            passwordInputField = transform.Find("bg/InputPanel/PasswordInputField").GetComponent<InputField>();
            sureButton = transform.Find("bg/SureButton").GetComponent<Button>();
            closeButton = transform.Find("bg/CloseButton").GetComponent<Button>();

            sureButton.onClick.AddListener(OnClick);
            closeButton.onClick.AddListener(Close);
        }

        void OnEnable()
        {
            // Subscribed only while enabled, so a result that arrives while the window is hidden
            // is not handled here.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.ChargeCardInput_Event, HandlerCardSuccessCallBack);
        }

        void OnDisable()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.ChargeCardInput_Event, HandlerCardSuccessCallBack);
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: spaces in the card, card length
        /// outside 10 to 12, spaces in the password, then a password longer than 6 characters. An
        /// empty password passes all of them.
        /// </summary>
        void OnClick()
        {
            string card = IdInputField.text;
            string pwd = passwordInputField.text;

            if (card.Contains(" "))
            {
                PopMessageView.Instance.ShowPopMessage("卡号不能包含空格.");
                return;
            }

            // A 9-character card fails here; 10, 11 or 12 characters pass.
            if (card.Length > 12 || card.Length < 10)
            {
                PopMessageView.Instance.ShowPopMessage("卡号长度异常");
                return;
            }

            if (pwd.Contains(" "))
            {
                PopMessageView.Instance.ShowPopMessage("密码不能包含空格.");
                return;
            }

            if (pwd.Length > 6)
            {
                PopMessageView.Instance.ShowPopMessage("密码长度错误");
                return;
            }
            // The tip is shown after the request is sent and stays until the result handler hides
            // it.
            HNSingleton<ClientPlat.ChargeLogic>.Instance.GetCardRecharge(card, pwd);

            TextTipView.Instance.ShowTip("正在连接服务器",true);
        }

        IEnumerable TimeOut()
        {
            yield return new WaitForSeconds(5);
            TextTipView.Instance.Hide();
        }

        /// <summary>
        /// errorCode 0 credits the money to BankMoney, 1 reports a card that does not exist, and
        /// every other code is reported as an already-used card. The as-cast yields null if the
        /// event is not a HNHallCardChargeResultEvent.
        /// </summary>
        void HandlerCardSuccessCallBack(IEvent evt)
        {
            HallEvent.HNHallCardChargeResultEvent cardMoney = evt as HallEvent.HNHallCardChargeResultEvent;
            if (cardMoney.errorCode == 0)
            {
                PopMessageView.Instance.ShowPopMessage(string.Format("获得{0}金币,已放入保险箱", cardMoney.money));
                GameController.Instance.UserContent.Detail.BankMoney += cardMoney.money;
            }
            else if (cardMoney.errorCode == 1)
            {
                PopMessageView.Instance.ShowPopMessage("充值卡号不存在",1);
            }
            else
            {
                PopMessageView.Instance.ShowPopMessage("充值卡已经被使用",1);
            }

            IdInputField.text = string.Empty;
            passwordInputField.text = string.Empty;

            TextTipView.Instance.Hide();
        }

        /// <summary>
        /// Returns to historyWindow with OnPropWindow kept true, or clears the flag when there is
        /// none.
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
    }
}
