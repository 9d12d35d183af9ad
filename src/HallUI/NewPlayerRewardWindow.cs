/*
 * Shows a pop-up where the user enters a new-player card number to claim a gold reward. While
 * enabled, it listens for the invitation-card result event. The confirm button trims the input,
 * rejects spaces and empty input, and sends the number through ChargeLogic. The result handler
 * maps the error code to a message, adds the reward to the cached bank balance on success, then
 * clears the field and hides the tip.
 */
using ClientPlat;
using DG.Tweening;
using EventHandleModel;
using HallEvent;
using System.Collections;
using Tools;
using UnityEngine;
using UnityEngine.UI;
namespace HallUI
{
    //新手卡
    public class NewPlayerRewardWindow : MonoBehaviour
    {
        private InputField IdInputField;
        private Button closeButton;
        private Button sureButton;

        /// <summary>
        /// Reactivated by Close when set; null makes Close clear the OnPropWindow flag instead.
        /// </summary>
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

        /// <summary>
        /// Only the close button is wired to Close here.
        /// </summary>
        private void Awake()
        {
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            IdInputField = transform.Find("bg/InputPanel/AccountInputField").GetComponent<InputField>();
            sureButton = transform.Find("bg/SureButton").GetComponent<Button>();
            closeButton = transform.Find("bg/CloseButton").GetComponent<Button>();
            sureButton.onClick.AddListener(OnClick);
            closeButton.onClick.AddListener(Close);
        }
        private void OnEnable()
        {
            // Added on each enable and removed in OnDisable, so replies are handled only while the
            // window is active.
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HNHallEventID.InvitationCardInput_Event, HandlerInvitationCardSuccessCallBack);
        }
        private void OnDisable()
        {
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.InvitationCardInput_Event, HandlerInvitationCardSuccessCallBack);
        }

        /// <summary>
        /// 领取新手卡
        /// </summary>
        private void OnClick()
        {
            // Trim removes outer whitespace first, so only inner spaces reach the Contains check.
            // For example, " AB12 " becomes "AB12" and passes, but "AB 12" is rejected.
            string CardNum = IdInputField.text.Trim();

            if (CardNum.Contains(" "))
            {
                PopMessageView.Instance.ShowPopMessage("卡号不能包含空格.");
                return;
            }
            // After trimming, a length below 1 means the input was empty or only whitespace.
            if (CardNum.Length < 1)
            {
                PopMessageView.Instance.ShowPopMessage("卡号不能为空.");
                return;
            }
            HNSingleton<ChargeLogic>.Instance.GetNewPlayerCardReward(CardNum);
            TextTipView.Instance.ShowTip("正在连接服务器", true);
            TextTipView.Instance.Hide();
        }
        /// <summary>
        /// 领取新手卡回调
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerInvitationCardSuccessCallBack(EventHandleModel.IEvent evt)
        {
            // The as cast gives null for any other event type, and reading errorCode would then
            // throw.
            HNHallNewPlayerChargeResultEvent res = evt as HNHallNewPlayerChargeResultEvent;
            // Code 0 is success: the reward goes into the cached BankMoney so the shown balance
            // matches the message. Codes 1, 2 and 3 each get their own message.
            if (res.errorCode == 0)
            {
                PopMessageView.Instance.ShowPopMessage(string.Format("获得{0}金币,已放入保险箱", res.money));
                GameController.Instance.UserContent.Detail.BankMoney += res.money;
            }
            else if (res.errorCode == 1)
            {
                PopMessageView.Instance.ShowPopMessage("充值卡号不存在", 1f);
            }
            else if (res.errorCode == 2)
            {
                PopMessageView.Instance.ShowPopMessage("充值卡已经被使用", 1f);
            }
            else if (res.errorCode == 3)
            {
                PopMessageView.Instance.ShowPopMessage("服务器异常", 1f);
            }
            else
            {
                PopMessageView.Instance.ShowPopMessage("您已经领取过新手卡啦！", 1f);
            }
            // The field is emptied after every reply, whether it succeeded or not.
            IdInputField.text = string.Empty;
            TextTipView.Instance.Hide();
        }

        private IEnumerable TimeOut()
        {
            yield return new WaitForSeconds(5);
            TextTipView.Instance.Hide();
        }

        /// <summary>
        /// If a history window exists, it is shown again and the flag stays true before this window
        /// is deactivated.
        /// </summary>
        private void Close()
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

        private void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
