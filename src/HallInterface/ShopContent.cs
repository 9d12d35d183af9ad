/*
 * Shop data layer for the hall. It registers handlers for module 161 replies, sends requests for
 * the diamond, coin exchange and VIP lists, and turns replies into events. Each list arrives as a
 * stream: a handle code 9 reply carries one item, which is size-checked, decoded from bytes and
 * appended to a buffer, and handle code 10 copies the buffer into a list event, pushes it and
 * clears the buffer. Entering the shop view requests all three lists, and the last complete
 * diamond list is kept in _DiamendList for price lookups. Payment query results come from an HTTP
 * download and update the user's diamond count on the main thread.
 */
using CellInteraction;
using Common;
using EventHandleModel;
using HallEvent;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using ClientPlat;
using MiniJSON;
using System;
using UserInterface;
using System.IO;

namespace HallInterface
{
    public class ShopContent : GameContent
    {
        /// <summary>
        /// Holds coin exchange offers between code 9 replies and the code 10 reply; emptied after
        /// each list event.
        /// </summary>
        private List<MSG_GP_MoneyExchage_List> GoldItemList;
        /// <summary>
        /// Copy of the last finished diamond list. It outlives the buffer, so GetGoodPriceByRemark
        /// still works after the event has been sent.
        /// </summary>
        private List<MSG_SC_DiamondInfo> _DiamendList = new List<MSG_SC_DiamondInfo>();
        private List<MSG_SC_DiamondInfo> DiamendItemList;
        private List<MSG_GP_S_MemberCard_Item> VipItemList;
        public ShopContent() { AddProcess();

            GoldItemList = new List<MSG_GP_MoneyExchage_List>();
            DiamendItemList= new List<MSG_SC_DiamondInfo>();
            VipItemList = new List<MSG_GP_S_MemberCard_Item>();
        }

        public UserInfo userInfo { get { return gameController.GetContent<UserContent>().Detail; } }

        #region PayRelated
        public override void OnLoginComplate()
        {
            
        }

        public void OnPaySuccess(string orderid)
        {

        }

        /// <summary>
        /// Every UI and user-data change here goes through Loom.DispatchToMainThread. The response
        /// JSON needs "rs" equal to 1 for success, "RMB" holding the new diamond total, and
        /// "orderid". Example: {"rs":1,"RMB":500,...} sets Diamond to 500 and shows the success
        /// message.
        /// </summary>
        public void QueryOrderCallback(HNHttpDwon down)
        {
            if (down.HaveError)
            {
                Loom.DispatchToMainThread(() => { MessageBox.Show("充值 异常，请联系客服"); });
                return;
            }
            try
            {
                string res = down.GetResponseText();
                HNLogger.Log(res, "PayControl", "QueryOrderCallback");
                var json = HNJson.Deserialize(res) as Dictionary<string, object>;
                // A missing "rs" key, or a value that is not a boxed long, throws and reaches the
                // catch, which shows the parameter error.
                long rs = (long)json["rs"];
                if (rs == 1)
                {
                    Loom.DispatchToMainThread (()=> {
                    // This action runs later on the main thread, outside the try block that wraps
                    // the parsing above.
                    gameController.UserContent.Detail.Diamond = long.Parse(json["RMB"].ToString());
                    var diamondStr = string.Format("充值成功，当前钻石剩余钻石:{0}", gameController.UserContent.Detail.Diamond);
                    MessageBox.Show(diamondStr);
                    // Requests the diamond list again after a successful top-up.
                    RequestDiamendList();
                    string orderid = json["orderid"].ToString();
                });
            }
            else
            {
                Loom.DispatchToMainThread(() => { MessageBox.Show("充值失败"); });
            }
        }
            catch(Exception e)
            {
                HNLogger.Log(e.Message+"\n\n"+e.StackTrace);
                Loom.DispatchToMainThread(() => { MessageBox.Show("参数异常"); });
        }
        }
        #endregion

        private void AddProcess()
        {
            // Sub-ids 1 to 5 of module 161 handle the diamond list, coin list, coin exchange
            // result, VIP list and VIP purchase result; the Request methods send on the same ids.
            ModuleContent.AddProcess(161, 1, DiamondListListen);
            ModuleContent.AddProcess(161, 2, GoldListListen);
            ModuleContent.AddProcess(161, 3, RequestGoldExchangeCompleteListen);
            ModuleContent.AddProcess(161, 4, VipItemListListen);
            ModuleContent.AddProcess(161, 5, BuyVipResultListen);
        }

        /// <summary>
        /// Handle code 132 reports too few diamonds and 131 unknown configuration, both shown as
        /// red pop messages. Any other code is treated as success and decoded.
        /// </summary>
        private void RequestGoldExchangeCompleteListen(IProtocol package)
        {
            var response = package.HandleCode;
            string tipMsg = string.Empty;
            switch (response)
            {
                case 132:
                    //钻石不足
                    tipMsg="兑换失败，您的钻石不足！";
                    Loom.DispatchToMainThread(()=> { PopMessageView.Instance.ShowPopMessage(tipMsg, 1f, Color.red); });
                    break;
                case 131:
                    tipMsg = "未知配置信息！请关闭商店后重试！";
                    Loom.DispatchToMainThread(() => { PopMessageView.Instance.ShowPopMessage(tipMsg, 1f, Color.red); });
                    break;
                default:
                    MSG_GP_MoneyExchage_Succeed exchangeResult=new MSG_GP_MoneyExchage_Succeed();
                    byte[] data = package.GetData();
                    // The payload size is checked against the struct type first; on a mismatch the
                    // reply is dropped and no event is pushed.
                    var result = HNNetToolKit.Instance.AssertSize(package.GetDataSize(), exchangeResult.GetType());
                    if (!result)
                    {
                        return;
                    }
                    exchangeResult = (MSG_GP_MoneyExchage_Succeed)HNNetToolKit.Instance.BytesToStruct(data, exchangeResult.GetType());
                    ModuleContent.PushEvent(new ExchangeMoneyCompleteEvent() { result = exchangeResult });
                    break;
            }
        }
        /// <summary>
        /// 礼品列表接受响应
        /// </summary>
        /// <param name="package"></param>
        private void GoldListListen(IProtocol package)
        {
            var response = package.HandleCode;
            switch (response)
            {
                // Codes other than 9 and 10 are ignored. Example: three code 9 replies followed by
                // code 10 push one event with 3 offers and leave the buffer empty.
                case 9:
                    MSG_GP_MoneyExchage_List gift = new MSG_GP_MoneyExchage_List();
                    byte[] data = package.GetData();
                    var result = HNNetToolKit.Instance.AssertSize(package.GetDataSize(), gift.GetType());
                    if (!result)
                    {
                        return;
                    }
                    gift = (MSG_GP_MoneyExchage_List)HNNetToolKit.Instance.BytesToStruct(data, gift.GetType());
                    GoldItemList.Add(gift);
                    break;
                case 10:
                    ExchangeMoneyListEvent giftListEvent = new ExchangeMoneyListEvent();
                    // The buffer is copied into the event before Clear, so the event keeps its
                    // items.
                    giftListEvent._exchangeList.AddRange(GoldItemList);
                    ModuleContent.PushEvent(giftListEvent);
                    GoldItemList.Clear();
                    break;
            }
        }
        /// <summary>
        /// 钻石礼品信息接受
        /// </summary>
        /// <param name="package"></param>
        private void DiamondListListen(IProtocol package)
        {
            var response = package.HandleCode;
            switch (response)
            {
                case 9:
                    var diamondItem = new MSG_SC_DiamondInfo();
                    byte[] data = package.GetData();
                    var result = HNNetToolKit.Instance.AssertSize(package.GetDataSize(), diamondItem.GetType());
                    if (!result)
                    {
                        // Of the list handlers, only this one logs a size mismatch; the others
                        // return silently.
                        UnityEngine.Debug.Log("解析错误");
                        return;
                    }
                    diamondItem = (MSG_SC_DiamondInfo)HNNetToolKit.Instance.BytesToStruct(data, diamondItem.GetType());
					DiamendItemList.Add(diamondItem);
                    break;
                case 10:
                    var diamondInfoEvent = new DiamondInfoRecieveEvent();
					diamondInfoEvent.diamondInfo.AddRange(DiamendItemList);
                    ModuleContent.PushEvent(diamondInfoEvent);
                    // Replaces the cached list rather than appending to it, so repeated requests
                    // do not duplicate entries in price lookups.
                    _DiamendList.Clear();
                    _DiamendList.AddRange(DiamendItemList);
					DiamendItemList.Clear();
                StartQuerryOrder();
                break;
            }
        }

        /// <summary>
        /// Linear search comparing remark with each cached item's Remark, converted from its sbyte
        /// array. It returns the first match's PayRMB as text, or an empty string when nothing
        /// matches or no diamond list has arrived yet.
        /// </summary>
        public string GetGoodPriceByRemark(string remark)
        {
            foreach(var t in _DiamendList)
            {
                if(remark== HNNetToolKit.Instance.SbyteArrayToString(t.Remark))
                {
                    return t.PayRMB + string.Empty;
                }
            }
            return string.Empty;
        }

        private void VipItemListListen(IProtocol package)
        {
            var response = package.HandleCode;
            switch (response)
            {
                case 9:
                    MSG_GP_S_MemberCard_Item item = new MSG_GP_S_MemberCard_Item();
                    byte[] data = package.GetData();
                    var result = HNNetToolKit.Instance.AssertSize(package.GetDataSize(), item.GetType());
                    if (!result)
                    {
                        return;
                    }
                    item = (MSG_GP_S_MemberCard_Item)HNNetToolKit.Instance.BytesToStruct(data, item.GetType());
                    VipItemList.Add(item);
                    break;
                case 10:
                    VIPItemListEvent giftListEvent = new VIPItemListEvent();
                    giftListEvent._exchangeList.AddRange(VipItemList);
                    ModuleContent.PushEvent(giftListEvent);
                    VipItemList.Clear();
                    break;
            }
        }

        /// <summary>
        /// The size check comes before the handle code is read, so a reply without a full struct is
        /// dropped even when it reports an error. Codes 132, 130 and 103 set a message; any other
        /// code leaves it empty. Unlike the other handlers, this one sends its event through
        /// EventCenter.TriggerEvent rather than ModuleContent.PushEvent.
        /// </summary>
        private void BuyVipResultListen(IProtocol package)
        {
            MSG_GP_S_MemberCard_Recieve buyresult=new MSG_GP_S_MemberCard_Recieve();
            byte[] data = package.GetData();
            var result = HNNetToolKit.Instance.AssertSize(package.GetDataSize(), buyresult.GetType());
            if (!result)
            {
                return;
            }
            buyresult = (MSG_GP_S_MemberCard_Recieve)HNNetToolKit.Instance.BytesToStruct(data, buyresult.GetType());
            string msg=string.Empty;
            if(package.HandleCode== 132)
            {
                msg = "钻石不足";
            }
            else if(package.HandleCode== 130)
            {
                msg = "未知异常";
            }
            else if(package.HandleCode == 103)
            {
                msg = "账号不存在";
            }
            VIPChangeEvent _event = new VIPChangeEvent();
            _event.message = msg;
            _event.data = buyresult;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(_event);
        }

        public void RequestGoldList()
        {
            ModuleContent.SendData(161, 2);
        }

        public void RequestBuyVip(int id)
        {
            ModuleContent.SendData(161, 5, id);
        }

        /// <summary>
        /// Converts the goods config string from WebConfig to sbytes and copies it into the
        /// 64-element szConfig. A converted array longer than 64 makes Array.Copy throw; a null
        /// conversion logs an error and sends nothing.
        /// </summary>
        public void RequestDiamendList()
		{
			var strConfig = WebConfig.Instance.GetGoodsList();
        MSG_GP_GET_PayConfig prop = new MSG_GP_GET_PayConfig();
        var data = HNNetToolKit.Instance.StringToSbyteArray(strConfig);
        if (data != null)
            {
                Array.Copy(data, prop.szConfig, data.Length);
            ModuleContent.SendData(161, 1,prop);
            }
            else
            {
                Debug.LogError("平台数据为空");
            }
    }

        public void RequestVipItemList()
        {
            ModuleContent.SendData(161, 4);
        }

        /// <summary>
        /// Sends the current user's id with the chosen item id; the result comes back through
        /// RequestGoldExchangeCompleteListen.
        /// </summary>
        public void RequestExchangeGoldItem(int itemID)
        {
            var userId = userInfo.UserID;
            MSG_GP_MoneyExchage_Request request = new MSG_GP_MoneyExchage_Request(userId, itemID);
            ModuleContent.SendData(161, 3,request);
        }

        public void RequestExchangeDiamendItem()
        {

        }
        public override UIPageBase RequestEnter(object o)
        {
            return CreateView(o);
        }

        UIPageBase CreateView(object o)
        {
            ShopView view = gameController.GetPage<ShopView>();
            if (view == null)
            {
                view = UIPageBase.Create<ShopView>("UIPrefabs/ShopUI");
                gameController.AddPage<ShopView>(view);
            }
            else
            {
                view.Show();
            }
            // All three lists are requested every time the view is entered, whether it is new or
            // reused; the replies fill the buffers later through the handlers.
            RequestDiamendList();
            RequestGoldList();
            RequestVipItemList();
            return view;
        }

        /// <summary>
        /// Removes the handlers for module 161 and also 139, then clears the coin and diamond
        /// buffers.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            ModuleContent.RemoveProcess(161);
            ModuleContent.RemoveProcess(139);
            GoldItemList.Clear();
            DiamendItemList.Clear();
        }

        public void StartQuerryOrder()
        {

        }
    }
}
