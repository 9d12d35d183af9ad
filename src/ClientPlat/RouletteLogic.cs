/*
 * A singleton that hooks three handlers under main id 146 when it is first constructed. It sends
 * roulette requests on sub ids that pair with those handlers: 1 for initial info, 3 for history
 * and 2 for a draw. Each reply's raw bytes are turned into message structs and published as a
 * Roulette event on the EventCenter. The history and draw replies are cut at fixed byte offsets
 * before the remainder is parsed as an array of records.
 */
using System;
using System.Collections.Generic;
using Common;
using Tools;
namespace ClientPlat
{
    public class RouletteLogic : HNSingleton<RouletteLogic>
    {
        /// <summary>
        /// The constructor is private, so the instance is obtained through the HNSingleton base,
        /// and the handlers exist from that first creation on.
        /// </summary>
        private RouletteLogic()
        {
            init();
        }

        public void init()
        {
            AddListen();
        }

        private void AddListen()
        {
            PlatFormSocket.Instance.AddProcess(146, 1, new PrecessPackage(GetInitInfoListen));
            PlatFormSocket.Instance.AddProcess(146, 3, new PrecessPackage(GetHistoryInfoListen));
            PlatFormSocket.Instance.AddProcess(146, 2, new PrecessPackage(GetDrawResultListen));
        }

        /// <summary>
        /// 请求获取转盘信息
        /// </summary>
        public void RequestInitInfo()
        {
            MSG_GP_GET_SUPER_ZHUANPAN msg = new MSG_GP_GET_SUPER_ZHUANPAN();
            // The request carries userId 0 rather than a real id.
            msg.userId = 0;
            PlatFormSocket.Instance.SendData(146, 1, msg);
        }

        /// <summary>
        /// 请求初始化转盘历史信息
        /// </summary>
        public void RequestInitHistory()
        {
            MSG_GP_GET_SUPER_ZHUANPAN msg = new MSG_GP_GET_SUPER_ZHUANPAN();
            msg.userId = 0;
            PlatFormSocket.Instance.SendData(146, 3, msg);
        }
        /// <summary>
        /// 请求抽奖
        /// </summary>
        public void RequestDraw(int count)
        {
            MSG_GP_GET_ZHUANPAN_DO msg = new MSG_GP_GET_ZHUANPAN_DO();
            // The count argument travels in the lev field.
            msg.lev = count;
            PlatFormSocket.Instance.SendData(146, 2, msg);
        }

        private void GetInitInfoListen(IProtocol package)
        {
            uint mainId = ((INetHead)package).MainID;
            uint assid = ((INetHead)package).AssID;

            MSG_G_S_GET_SUPER_ZHUANPAN initInfo = new MSG_G_S_GET_SUPER_ZHUANPAN();
            // If the payload size does not fit MSG_G_S_GET_SUPER_ZHUANPAN, the method returns
            // without raising an event, so listeners hear nothing.
            if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), initInfo.GetType()))
            {
                return;
            }
            initInfo = (MSG_G_S_GET_SUPER_ZHUANPAN)HNNetToolKit.Instance.BytesToStruct(package.GetData(), initInfo.GetType());

            Roulette.RouletteInitInfoEvent evt = new Roulette.RouletteInitInfoEvent();
            evt.initInfo = initInfo;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(evt);
        }

        private void GetHistoryInfoListen(IProtocol package)
        {
            uint mainId = ((INetHead)package).MainID;
            uint assid = ((INetHead)package).AssID;
            byte[] bytes = package.GetData();
            // The first 4 bytes are dropped and the rest goes to BytesToStructArray. A payload
            // shorter than 4 bytes gives a negative array length and throws.
            byte[] bytes2 = new byte[bytes.Length - 4];
            Array.Copy(bytes, 4, bytes2, 0, bytes.Length - 4);

            MSG_ZHUANPAN_History_Data historyInfo = new MSG_ZHUANPAN_History_Data();
            List<object> datalist = HNNetToolKit.Instance.BytesToStructArray(bytes2, historyInfo.GetType());

            Roulette.RouletteInitHistoryEvent evt = new Roulette.RouletteInitHistoryEvent();
            evt.historyList = new List<MSG_ZHUANPAN_History_Data>();
            // Each item is cast to MSG_ZHUANPAN_History_Data, so an item of any other type throws
            // InvalidCastException.
            foreach (MSG_ZHUANPAN_History_Data var in datalist)
            {
                MSG_ZHUANPAN_History_Data info = var;
                evt.historyList.Add(info);
            }

            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(evt);
        }

        private void GetDrawResultListen(IProtocol package)
        {
            uint mainId = ((INetHead)package).MainID;
            uint assid = ((INetHead)package).AssID;
            byte[] bytes = package.GetData();
            // Layout of the reply: bytes 0–7 hold money, bytes 8–15 hold diamond, bytes 16–19 are
            // not read, and the record list starts at 20. For example, a 20-byte payload gives an
            // empty list.
            byte[] drawListBYtes = new byte[bytes.Length - 20];
            Array.Copy(bytes, 20, drawListBYtes, 0, bytes.Length - 20);

            MSG_ZHUANPAN_DATA result = new MSG_ZHUANPAN_DATA();
            byte[] int64Bytes = new byte[8];

            Array.Copy(bytes, 0, int64Bytes, 0, 8);
            // BitConverter reads in the machine's byte order.
            long money = BitConverter.ToInt64(int64Bytes, 0);

            Array.Copy(bytes, 8, int64Bytes, 0, 8);
            long diamond = BitConverter.ToInt64(int64Bytes, 0);

            List<object> dataList = HNNetToolKit.Instance.BytesToStructArray(drawListBYtes, result.GetType());

            Roulette.RouletteDrawEndEvent evt = new Roulette.RouletteDrawEndEvent();

            evt.dataList = new List<MSG_ZHUANPAN_DATA>();

            foreach (var var in dataList)
            {
                // Because of the `as` cast, an item that is not a MSG_ZHUANPAN_DATA is added as
                // null rather than throwing.
                MSG_ZHUANPAN_DATA info = var as MSG_ZHUANPAN_DATA;
                evt.dataList.Add(info);
            }
            evt.money = money;
            evt.diamond = diamond;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(evt);
        }
    }
}
