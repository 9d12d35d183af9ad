/*
 * Sends prop requests to the servers and handles their replies. Using a prop or kicking a user
 * goes over the room socket with main ID 160 and command 1 or 2. Listing and buying props go over
 * the platform socket with main ID 140 and sub IDs 1 and 2, each with a callback for the reply. A
 * list reply replaces the stored props. A successful buy reply updates the user's diamond and bank
 * balances, and every handled buy reply raises BuyPropResultProcess.
 */
using System.Collections.Generic;
using Tools;
using Common;

namespace ClientPlat
{
    public class PropLogic
    {
        /// <summary>
        /// Holds the entries from the latest list reply. OpenPropListen clears it before refilling,
        /// so entries from two replies never mix.
        /// </summary>
        private List<NET_HALL_PROP_GET_RESULT> props = new List<NET_HALL_PROP_GET_RESULT>();

        public delegate void BuyPropResult(bool result, long bankMoney, long DragonMoney);

        /// <summary>
        /// Subscribers get the purchase outcome: the balances from the reply on success, zeros on
        /// failure.
        /// </summary>
        public event BuyPropResult BuyPropResultProcess;

        /// <summary>
        /// The event is raised only when it has subscribers; with none, a buy reply still updates
        /// the stored balances but is otherwise dropped.
        /// </summary>
        private void OnBuyPropResultMessage(bool result, long bankMoney, long  DragonMoney)
        {
            if (this.BuyPropResultProcess != null)
            {
                this.BuyPropResultProcess(result, bankMoney, DragonMoney);
            }

        }

        /// <summary>
        /// Sends command 1; ExcuteKickUser sends command 2 with the same packet layout.
        /// </summary>
        public void ExecuteProp(byte propID, uint targerUserID)
        {
            ExecuteProp(1, propID, targerUserID);
        }

        public void ExcuteKickUser(byte PropID, uint targetUserID)
        {
            ExecuteProp(2, PropID, targetUserID);
        }

        public void ExecuteProp(uint command, byte propID, uint targetUserID)
        {
            NET_ROOM_PROP_USE PropUsr = new NET_ROOM_PROP_USE();
            PropUsr.byPropID = propID;
            // The sender is always the logged-in user, and the caller picks the target.
            PropUsr.dwUserID = (uint)GameController.Instance.UserContent.Detail.UserID;
            PropUsr.dwTargetUserID = targetUserID;
            RoomSocket.Instance.SendData(160u, command, (object)PropUsr);
        }

        public void OpenProp()
        {
            NET_HALL_PROP_GET OpenPropCmd = new NET_HALL_PROP_GET();
            OpenPropCmd.byPropID = 0; //默认传0
            // The reply comes back through this callback to OpenPropListen, not to a shared
            // handler.
            PlatFormSocket.Instance.SendData(140u, 1u, OpenPropCmd, new PrecessPackage(OpenPropListen));
        }

        public void OpenPropListen(IProtocol package)
        {
            NET_HALL_PROP_GET_RESULT PropToLoad = new NET_HALL_PROP_GET_RESULT();
            // Because the list is cleared first, an empty reply leaves it empty rather than
            // keeping the earlier entries.
            props.Clear();

            byte[] data = package.GetData();
            // Splits the payload into records laid out like NET_HALL_PROP_GET_RESULT; Addprops
            // then keeps only entries of that type.
            List<object> data_list = HNNetToolKit.Instance.BytesToStructArray(data, PropToLoad.GetType());
            Addprops(data_list);


        }

        public void BuyProp(int PropID, int PropCount)
        {
            NET_HALL_PROP_BUY PropToBuy = new NET_HALL_PROP_BUY();
            PropToBuy.uPropCount = (uint)PropCount;
            PropToBuy.uPropID = (uint)PropID;
            PropToBuy.uUserID = (uint)GameController.Instance.UserContent.Detail.UserID;
            PlatFormSocket.Instance.SendData(140u, 2u, PropToBuy, new PrecessPackage(BuyPropListen));
        }

        public void BuyPropListen(IProtocol package)
        {
            uint MainID = package.MainID;
            uint AssID = package.AssID;
            uint HandlerCode = package.HandleCode;
            byte[] data = package.GetData();
            NET_HALL_PROP_BUY_RESULT buyResult = new NET_HALL_PROP_BUY_RESULT();
            buyResult = (NET_HALL_PROP_BUY_RESULT)HNNetToolKit.Instance.BytesToStruct(data, buyResult.GetType());

            uint userID = (uint)GameController.Instance.UserContent.Detail.UserID;
            // A reply for another user ID is logged and dropped, so no event is raised and
            // subscribers hear nothing.
            if (buyResult.uUserID != userID)
            {
                HNLogger.Log("PropLogic-->BuyPropListen--error:->UserID is mismatching!!! ");
                return;
            }

            // Handle code 1 updates the stored diamond and bank balances and raises the success event;
            // code 0 raises the failure event, and other codes are ignored.
            if (HandlerCode == 1)
            {
                GameController.Instance.UserContent.Detail.Diamond = buyResult.DragonMoney;
                GameController.Instance.UserContent.Detail.BankMoney = buyResult.bankMoney;
                OnBuyPropResultMessage(true, buyResult.bankMoney, buyResult.DragonMoney);
            }
            else
                if (HandlerCode == 0)
            {
                // A failure reports zero balances and leaves the stored balances unchanged.
                OnBuyPropResultMessage(false, 0, 0);
            }

        }

        /// <summary>
        /// Entries of any other type are logged and skipped, so one bad entry does not stop the
        /// rest from being added.
        /// </summary>
        private void Addprops(List<object> Props)
        {
            for (var i = 0; i < Props.Count; i++)
            {
                var result = Props[i];
                if (result is NET_HALL_PROP_GET_RESULT)
                {
                    var player = (NET_HALL_PROP_GET_RESULT)result;
                    props.Add(player);
                }
                else
                {
                    HNLogger.Log("PropLogic-->Addprops-->error:");
                    HNLogger.Log(result.GetType().ToString() + " is not NET_HALL_PROP_GET_RESULT type");
                }
            }
        }
    }
}
