/*
 * Connects the daily sign-in turntable to the network and the event system. SignTurnTableContent
 * registers SignListen for the (160, 2) message when it is constructed and removes it in Dispose.
 * Sign and CheckSignData send requests, and SignListen decodes a reply into an
 * HNHallSignResultEvent, which SignTurnTableView consumes. RequestEnter creates or reuses the
 * single view page and loads the prize amounts passed in o. SignCollider counts laps of the wheel
 * for the view, and the two IEvent classes carry the winning index and the money data.
 */
using UnityEngine;
using Common;
using ClientPlat;
using EventHandleModel;
using Tools;
using CellInteraction;
using UnityEngine.UI;
using System;
using DG.Tweening;

namespace HallInterface
{
    public class SignTurnTableContent : GameContent
    {
        public SignTurnTableContent()
        {
            AddProcess();
        }
        public UserInterface.UserInfo userInfo
        {
            get
            {
                return gameController.GetContent<UserInterface.UserContent>().Detail;
            }
        }
        public override void Dispose()
        {
            base.Dispose();
            // Without an EventCenter instance, the removal of the 160 handler is skipped.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
                return;
            ModuleContent.RemoveProcess(160);
        }
        void AddProcess()
        {
            ModuleContent.AddProcess(160, 2, SignListen);
        }
        void SignListen(IProtocol package)
        {
            uint handleCode = package.HandleCode;
            // Handle code 127 only shows the 'already signed in today' tip; every other code has
            // its payload parsed as a sign result.
            switch (handleCode)
            {
                case 127:
                    TextTipView.Instance.ShowTip("您今日已签到！", 10);
                    break;
                default:
                    {
                        MSG_GP_S_SIGN_DO_RESULT result = new MSG_GP_S_SIGN_DO_RESULT();
                        byte[] data = package.GetData();
                        // A payload whose length fails the size check for MSG_GP_S_SIGN_DO_RESULT
                        // is dropped, and no result event is pushed.
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, result.GetType()))
                            return;
                        result = (MSG_GP_S_SIGN_DO_RESULT)HNNetToolKit.Instance.BytesToStruct(data, result.GetType());
                        ModuleContent.PushEvent(new HNHallSignResultEvent()
                        {
                            iMoneyIndex = result.iMoneyIndex,
                            iGetMoney = result.iGetMoney
                        });
                    }
                    break;
            }

        }
        public void Sign()
        {
            ModuleContent.SendData(160, 2);
        }
        public void CheckSignData()
        {
            ModuleContent.SendData(160, 1);
        }
        public override UIPageBase RequestEnter(object o)
        {
            return CreateView(o);
        }
        UIPageBase CreateView(object o)
        {
            SignTurnTableView hrc = gameController.GetPage<SignTurnTableView>();
            int[] moneyList = o as int[];
            // The page is created once and registered with gameController; later calls reuse it,
            // refill the prizes and show it again.
            if (hrc == null)
            {
                hrc = UIPageBase.Create<SignTurnTableView>("UIPrefabs/SignTurnTable");
                gameController.AddPage<SignTurnTableView>(hrc);
                hrc.InitRotate(moneyList);
            }
            else
            {
                hrc.InitRotate(moneyList);
                hrc.Show();
            }
            return hrc;
        }
    }
    public class SignCollider : MonoBehaviour
    {
        [HideInInspector]
        public SignTurnTableView hrc;
        void Start()
        {
            // The view is expected on the collider's grandparent transform.
            hrc = this.transform.parent.parent.GetComponent<SignTurnTableView>();
        }
        void OnTriggerEnter2D(Collider2D col)
        {
            // Each pass of the marker named CircleCount counts one lap, and PanRotation reads the
            // lap count to pick its speed phase.
            if (col.name.Equals("CircleCount"))
            {
                hrc.circleCount += 1;
            }
        }
    }
    public class HNHallSignResultEvent : IEvent
    {
        public int iMoneyIndex;
        public int iGetMoney;
        public Enum EventType
        {
            get { return HallEvent.HNHallEventID.Hall_SignResult_Event; }
        }
        public string ToSring()
        {
            string str = HallEvent.HNHallEventID.Hall_SignResult_Event.ToString();
            return str;
        }
        public void DestroySelf()
        {

        }
    }
    public class HallSignCheckResultEvent : IEvent
    {
        /// <summary>
        /// Sized to the eight wheel parts that the view binds.
        /// </summary>
        public int[] money = new int[8];
        public Enum EventType
        {
            get { return HallEvent.HNHallEventID.Hall_SignCheckResult_Event; }
        }
        public string ToSring()
        {
            string str = HallEvent.HNHallEventID.Hall_SignCheckResult_Event.ToString();
            return str;
        }
        public void DestroySelf()
        {

        }
 
    }

}
