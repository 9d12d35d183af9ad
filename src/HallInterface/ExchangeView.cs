/*
 * Shows the exchange page with two panels that share one area: a new-player card form and a point
 * card form with a password. Tapping the title runs a short tween and swaps which panel is
 * visible. The forms check their input and pass it to ExchangeContent. Results come back as hall
 * events, where a success with money adds to the locally held bank balance and every result clears
 * all inputs.
 */
using UnityEngine;
using System;
using Common;
using UnityEngine.UI;
using Tools;
using EventHandleModel;
using HallEvent;
using DG.Tweening;
using CellInteraction;

namespace HallInterface
{
    public class ExchangeView : UIPageBase
    {
        private ExchangeContent _Content;

        //填写卡密
        private Transform  XinshouCard;
        private InputField InputFieldXinShou;
        private Button ButtonSureXinShou;
        private Button ButtonCancelXinShou;

        //点卡
        private Transform  PointCard;
        private InputField InputFieldCardPointld;
        private InputField InputFieldPassword;
        private Button ButtonSurePointCard;
        private Button ButtonCancelPointCard;

        //界面翻转
        private Transform ButtonItem;
        private Button ButtonPageChange;

        /// <summary>
        /// Set while the switch tween is running so that extra taps are ignored; it is reset in
        /// EventBind and when the tween completes.
        /// </summary>
        private bool isMoving;  


        public ExchangeView():base()
        {
        }

        #region UIPageBase Implementation

        protected override void Init()
        {
            base.Init();

            type = UIType.Fixed;
            uiCollider = UICollider.Fuzzy;
            mode = UIMode.HideOther;
            _Content = GameController.Instance.GetContent<ExchangeContent>();
        }

        protected override void GameObjectBind()
        {
            //新手卡部分 
            XinshouCard = Bind<Transform>("XinShouCard");
            InputFieldXinShou = Bind<InputField>(XinshouCard.Find("CardPointField"));
            ButtonSureXinShou = Bind<Button>(XinshouCard.Find("ButtonSure"));
            ButtonCancelXinShou = Bind<Button>(XinshouCard.Find("ButtonCancel"));

            //点卡领取部分
            PointCard = Bind<Transform>("PointCard");
            InputFieldCardPointld = Bind<InputField>(PointCard.Find("CardPointField"));
            InputFieldPassword = Bind<InputField>(PointCard.Find("PasswordField"));
            ButtonSurePointCard = Bind<Button>(PointCard.Find("ButtonSure"));
            ButtonCancelPointCard = Bind<Button>(PointCard.Find("ButtonCancel"));

            //控制界面翻转
            ButtonItem = Bind<Transform>(transform.Find("Bkitems/Button"));
            ButtonPageChange = Bind<Button>(transform.Find("Bkitems/ImageTitle"));

        }

        protected override void EventBind()
        {
            base.EventBind();
            isMoving = false;  

            ButtonSureXinShou.onClick.AddListener(ButtonNewPlayerSubmit);
            ButtonCancelXinShou.onClick.AddListener(ButtonClose);
            ButtonSurePointCard.onClick.AddListener(ButtonChargeSubmit);
            ButtonCancelPointCard.onClick.AddListener(ButtonClose);

            // Tapping the title image, rather than the sliding button, switches the panels.
            ButtonPageChange.onClick.AddListener(ChangePage);

            AddListenEvent(HNHallEventID.InvitationCardInput_Event, RecieveNewPlayerResult, false);
            AddListenEvent(HNHallEventID.ChargeCardInput_Event, RecieveChargeResult, false);

        }

        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonSureXinShou.onClick.RemoveListener(ButtonNewPlayerSubmit);
            ButtonCancelXinShou.onClick.RemoveListener(ButtonClose);
            ButtonSurePointCard.onClick.RemoveListener(ButtonChargeSubmit);
            ButtonCancelPointCard.onClick.RemoveListener(ButtonClose);
            ButtonPageChange.onClick.RemoveListener(ChangePage);

            // Button listeners are removed first; event-center listeners only if the singleton
            // still exists.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null) return;
            RemoveListenEvent(HNHallEventID.InvitationCardInput_Event, RecieveNewPlayerResult, false);
            RemoveListenEvent(HNHallEventID.ChargeCardInput_Event, RecieveChargeResult, false);

        }

        #endregion

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        /// <summary>
        /// Deciding from the new-player panel's state: if it is showing, the button slides to x=150
        /// and the point card panel appears, otherwise it slides to x=-146 and the new-player panel
        /// returns. The panels swap and the inputs clear only after the 0.3-second tween ends.
        /// </summary>
        private void ChangePage()
        {
            bool curActive = XinshouCard.gameObject.activeSelf;
            if(isMoving)
                return;

            isMoving = true;
            if (curActive)
            {
                ButtonItem.transform.DOLocalMoveX(150,0.3f).OnComplete(()=>
                {
                    isMoving=false;
                    XinshouCard.gameObject.SetActive(false);
                    PointCard.gameObject.SetActive(true);
                    InputClear();
                });
            }
            else
            {
                ButtonItem.transform.DOLocalMoveX(-146, 0.3f).OnComplete(() =>
                {
                    isMoving=false;
                    XinshouCard.gameObject.SetActive(true);
                    PointCard.gameObject.SetActive(false);
                    InputClear();
                });
            }
        }

        //首先是关闭按钮 
        public void ButtonClose()
        {
            ActiveBindEvent();
        }

        //这个是新手的充值逻辑
        public void ButtonNewPlayerSubmit()
        {
            // Because the text is trimmed first, the space check only catches spaces inside the
            // card number.
            string card = InputFieldXinShou.text.Trim();

            if (card.Contains(" "))
            {
                ShowPop("卡号不能包含空格.");
                return;
            }
            if (card.Length < 1)
            {
                ShowPop("卡号不能为空.");
                return;
            }

            _Content.GetNewPlayerCardReward(card);
        }

        //这个是点卡的逻辑
        public void ButtonChargeSubmit()
        {
            string card = InputFieldCardPointld.text.Trim();
            string password = InputFieldPassword.text.Trim();

            if (card.Contains(" "))
            {
                ShowPop("卡号不能包含空格.");
                return;
            }
            if (card.Length < 1)
            {
                ShowPop("卡号不能为空.");
                return;
            }
            if (password.Length < 1)
            {
                ShowPop("密码不能为空.");
                return;
            }
            _Content.GetCardRecharge(card, password);

       
        }

        /// <summary>
        /// With code 0 and money above 0, the amount is reported and added to the local BankMoney;
        /// with code 0 and no money, a plain success box is shown. Some non-zero codes have their
        /// own messages, and any other non-zero code falls back to a server error message.
        /// </summary>
        private void RecieveNewPlayerResult(IEvent evt)
        {
            HNHallNewPlayerChargeResultEvent parameter = evt as HNHallNewPlayerChargeResultEvent;
            if (parameter.errorCode == 0)
            {
                if (parameter.money > 0)
                {
                    ShowPop( string.Format("兑换新手卡成功，获得{0}金币,请在保险箱中查看",parameter.money));
                    GameController.Instance.GetContent<UserInterface.UserContent>().Detail.BankMoney+= parameter.money; 
                }
                else
                {
                    MessageBox.Show("兑换成功");
                }
            }
            else if (parameter.errorCode == 134)
            {
                ShowPop("充值卡号有误", 1);
            }
            else if (parameter.errorCode == 133)
            {
                ShowPop("充值卡已经被使用", 1);
            }
            else if (parameter.errorCode == 135)
            {
                ShowPop("您已经领取过新手卡啦！", 1);
            }
            else
            {
                ShowPop("服务器异常", 1); 
            }
            InputClear();
        }

        /// <summary>
        /// Same flow as the new-player result, with its own set of non-zero codes and a generic
        /// error message for the rest.
        /// </summary>
        private void RecieveChargeResult(IEvent evt)
        {
            HNHallCardChargeResultEvent parameter = evt as HNHallCardChargeResultEvent;
            if (parameter.errorCode == 0)
            {
                if (parameter.money > 0)
                {
                    ShowPop( string.Format("兑换点卡成功,获得{0}金币，请在保险箱中查看",parameter.money));
                    GameController.Instance.GetContent<UserInterface.UserContent>().Detail.BankMoney += parameter.money; 
                }
                else
                {
                    MessageBox.Show("兑换成功");
                }
            }
            else if (parameter.errorCode == 133)
            {
                ShowPop("充值卡号有误", 1);
            }
            else if (parameter.errorCode == 134)
            {
                ShowPop("充值卡已经被使用", 1);
            }
            else
            {
                ShowPop("发生未知错误", 1);
            }
            InputClear();
        }

        /// <summary>
        /// Clears both forms' fields whichever panel is showing.
        /// </summary>
        private void InputClear()
        {
            InputFieldCardPointld.text = string.Empty;
            InputFieldPassword.text = string.Empty;
            InputFieldXinShou.text = string.Empty;
        }



    }
}
