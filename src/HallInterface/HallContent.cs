/*
 * Hall module content. It registers network handlers for the SIGN_CHECK reply and for a free VIP
 * status message, turns their payloads into hall events, and creates the hall page. CheckSignData
 * sends the request whose reply checkSignDataListener reads. Dispose removes the same two handler
 * keys that Init registered. The file also defines the events for entering the shop, the free VIP
 * notice and a share request.
 */
using AssetsManager;
using CellInteraction;
using ClientPlat;
using Common;
using Content;
using HallEvent;
using RewardsInterface;
using RoomInterface;
using System;
using Tools;

namespace HallInterface
{
    public class HallContent : GameContent
    {
        public HallContent()
        {
            Init();
        }

        public UserInterface.UserContent Content
        {
            get
            {
                return this.gameController.UserContent;
            }
        }

        private void Init()
        {
            // Handlers are keyed by a number and a code; the pair 160 and ASS_GP_SIGN_CHECK
            // matches CheckSignData and Dispose.
            ModuleContent.AddProcess(160u, (uint)SIGN_CHECK.ASS_GP_SIGN_CHECK, new PrecessPackage(checkSignDataListener));
            ModuleContent.AddProcess(164u, (uint)ACTIVITY_SYMBIOL_PIN.ASS_GP_AS_SHOW_STATUS, new PrecessPackage(CheckShowFreeVip));
        }


        /// <summary>
        /// 签到信息处理程序
        /// </summary>
        private void checkSignDataListener(IProtocol package)
        {
            uint handleCode = package.HandleCode;
            switch (handleCode)
            {
                // Only the result code is handled; other handle codes arriving under this key are
                // ignored.
                case (uint)SIGN_CHECK.ASS_GP_SIGN_CHECK_RESULT://签到信息接收 //签到信息接收返回的金币
                    MSG_GP_S_SIGN_CHECK_RESULT result = new MSG_GP_S_SIGN_CHECK_RESULT();
                    byte[] data = package.GetData();
                    // A payload whose length does not match the result struct is dropped without
                    // an event.
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, result.GetType()))
                    {
                        return;
                    }
                    result = (MSG_GP_S_SIGN_CHECK_RESULT)HNNetToolKit.Instance.BytesToStruct(data, result.GetType());
                    ModuleContent.PushEvent(new HallSignCheckResultEvent { money = result.money });
                    break;
            }
        }

        /// <summary>
        /// 免费VIP显示处理程序
        /// </summary>
        private void CheckShowFreeVip(IProtocol package)
        {
            uint handleCode = package.HandleCode;
            // Any message under this key pushes FreeVipEvent with value true, whatever its handle
            // code is.
            ModuleContent.PushEvent(new FreeVipEvent {  value = true});
        }

        /// <summary>
        /// 请求签到信息数据
        /// </summary>
        public void CheckSignData()
        {
            ModuleContent.SendData(160u, (uint)SIGN_CHECK.ASS_GP_SIGN_CHECK);
        }

        public override void Dispose()
        {
            // Removes the same two keys that Init registered, so a disposed content no longer
            // receives these messages.
            ModuleContent.RemoveProcess(160u, (uint)SIGN_CHECK.ASS_GP_SIGN_CHECK);
            ModuleContent.RemoveProcess(164u, (uint)ACTIVITY_SYMBIOL_PIN.ASS_GP_AS_SHOW_STATUS);
        }
        public override UIPageBase RequestEnter(object o)
        {
            return CreateHallView();
        }

        private HallView CreateHallView()
        {
            // Unlike GameManagerContent, this creates and registers a new HallView on every call.
            HallView hallView = HallView.Create<HallView>("UIPrefabs/HallUI");
            gameController.AddPage<HallView>(hallView);

            return hallView;
        }
    }

    /// <summary>
    /// 进入商城通知事件
    /// </summary>
    class NotifyEnterShopEvent : IDestroy, EventHandleModel.IEvent
    {
        public ShopPageType _PageType;

        public NotifyEnterShopEvent()
        {
        }

        /// <summary>
        /// The event type is fixed; _PageType is carried as a field and appears in ToSring.
        /// </summary>
        public virtual Enum EventType { get { return HNHallEventID.NotifyEnterShop; } }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0},pageType:{1}", EventType, this._PageType);
            return str;
        }

        public void DestroySelf()
        {
        }
    }


    public class FreeVipEvent : IDestroy, EventHandleModel.IEvent
    {
        public bool value = false;
        public FreeVipEvent()
        {
        }

        public virtual Enum EventType { get { return HNHallEventID.FreeVip_Event; } }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", EventType);
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    public class NotifyWXShare : IDestroy, EventHandleModel.IEvent
    {
        public bool value = false;
        public String _TexturePath = "";
        /// <summary>
        /// The URL and the content are read from FeatureConfig when each event is constructed, so
        /// each new event gets the config values current at that moment.
        /// </summary>
        public String _Url = HNSingleton<FeatureConfig>.Instance.ShareUrl;
        public String _Content = HNSingleton<FeatureConfig>.Instance.ShareContent;

        public NotifyWXShare()
        {
        }

        public virtual Enum EventType { get { return HNHallEventID.NotifyWXShare; } }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", EventType);
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
