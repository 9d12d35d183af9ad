/*
 * Holds the gift-pack shop list and exchanges its two messages under main id 168. The constructor
 * registers the list and buy handlers, and Dispose removes them. SendLuckyBagList sends a request
 * with no body, and the reply fills _Items in place and pushes the refresh event LuckyBuyMain
 * waits for. SendLuckyBagBuy sends one item id, and the buy reply either pushes a rewards event or
 * shows an error.
 */
using Tools;
using Common;
using RewardsInterface.LuckyBagProtocol;

/// <summary>
/// Buy前台协议
/// </summary>
namespace RewardsInterface
{
    public class LuckyBagContent : ActivityContent
    {
        // 协议
        public const uint MDM_GP_Activity_Goods = 168;  //礼包商店 
        public const uint ASS_GP_Activity_GetGoods = 1; //获取礼包信息
        public const uint ASS_GP_Activity_Buy = 2; //购买礼包
        //------------------------------------------------
        // 成员
        public MSG_GP_S_Activity_Good _Items = new MSG_GP_S_Activity_Good();

        public LuckyBagContent()
        {
            BindListener();
        }

        public override bool IsOpened()
        {
            // Open only when the last list reply reported at least one item; a count of zero or
            // less means closed.
            return _Items != null && _Items.count > 0;
        }

        public override void Dispose()
        {
            RemoveListener();
        }

        private void BindListener()
        {
            ModuleContent.AddProcess(LuckyBagContent.MDM_GP_Activity_Goods, LuckyBagContent.ASS_GP_Activity_GetGoods, new PrecessPackage(RecvLuckyBagList));
            ModuleContent.AddProcess(LuckyBagContent.MDM_GP_Activity_Goods, LuckyBagContent.ASS_GP_Activity_Buy, new PrecessPackage(RecvLuckyBagBuy));
        }

        private void RemoveListener()
        {
            ModuleContent.RemoveProcess(LuckyBagContent.MDM_GP_Activity_Goods, LuckyBagContent.ASS_GP_Activity_GetGoods);
            ModuleContent.RemoveProcess(LuckyBagContent.MDM_GP_Activity_Goods, LuckyBagContent.ASS_GP_Activity_Buy);
        }

        // 1.0 获取活动信息
        public static void SendLuckyBagList()
        {
            ModuleContent.SendData(LuckyBagContent.MDM_GP_Activity_Goods, LuckyBagContent.ASS_GP_Activity_GetGoods);
        }

        private void RecvLuckyBagList(IProtocol package)
        {
            var data = package.GetData();
            // Uses a fresh reader for this reply rather than a shared one.
            CustomProtocolReader reader = new CustomProtocolReader();
            reader.ResponseData = data;

            // The count is read first and decides how many goods are read after it. _Items stays
            // the same object, so anything holding it sees the new values.
            _Items.count = reader.ReadInt32();
            _Items.list = reader.ReadStructArray<MSG_GP_Activity_Good>(_Items.count, new MSG_GP_Activity_Good().GetType());
            NotifyRefreshLuckyBuyMainWindow notify = new NotifyRefreshLuckyBuyMainWindow();
            ModuleContent.PushEvent(notify);
        }

        //2.0 购买礼包
        public static void SendLuckyBagBuy(int id)
        {
            // construct data
            MSG_GP_Activity_Good_Buy buy_data = new MSG_GP_Activity_Good_Buy();
            buy_data.itemId = id;
            ModuleContent.SendData(LuckyBagContent.MDM_GP_Activity_Goods, LuckyBagContent.ASS_GP_Activity_Buy, buy_data);
        }

        private void RecvLuckyBagBuy(IProtocol package)
        {
            MSG_GP_S_Activity_Good_Buy buy = new MSG_GP_S_Activity_Good_Buy();
            buy.ReadFromProtocol(package);
            // An error of 0 is success; otherwise the code goes to MessageBox.ShowError through
            // Loom.DispatchToMainThread.
            if (buy.error == 0)
            {
                NotifyShowActivityRewards notify = new NotifyShowActivityRewards() { _ReceivedRewards = buy };
                ModuleContent.PushEvent(notify);
            }
            else
            {
                Tools.Loom.DispatchToMainThread(() => { MessageBox.ShowError((uint)buy.error); });
            }
        }
    }
}
