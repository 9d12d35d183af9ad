/*
 * Client side of the bank service. Each Request method fills a wire struct and sends it under the
 * bank main ID with a reply callback. The matching Listen method checks the handle code, parses
 * the body, updates the balances on GameController's user detail where needed, and raises an
 * EventCenter event through one of the On… helpers. State carries between calls: OpenBankListen
 * caches the bank password in BankPsd and sets IsOpen, and RequestStoreMoney later sends that
 * cached BankPsd. Only the store/withdraw handler is registered at construction; DestroySelf
 * removes the handlers for all five bank assistant IDs.
 */
using System;
using System.Collections.Generic;
using Common;
using EventHandleModel;
using HallEvent;
using Tools;
using UnityEngine;

namespace ClientPlat {
    /// <summary>
    /// 银行逻辑
    /// </summary>
    public class BankLogic : HNSingleton<BankLogic> {
        /// <summary>
        /// Registers the store/withdraw reply handler as soon as the singleton instance is built,
        /// separately from the callback each request passes to SendData.
        /// </summary>
        public BankLogic():base() {
            AddListen();
        }
        /// <summary>
        /// 是否开通银行
        /// </summary>
        private bool IsOpen = false;
        /// <summary>
        /// 使用的销卡器的钥匙
        /// </summary>
        private sbyte[] BankPsd = new sbyte[50];
        /// <summary>
        /// 写到接收的版本号
        /// </summary>
        private int nVer;
        /// <summary>   
        /// 销毁 
        /// </summary>
        private void Destroy() {
            // Only removes socket handlers; the singleton instance and its cached fields (IsOpen,
            // BankPsd, nVer) keep their values.
            RemoveListen();
        }

        /// <summary>
        /// 玩家存钱 取钱
        /// </summary>
        private void AddListen() {
            // 玩家存钱 取钱结果
            PlatFormSocket.Instance.AddProcess(
                MsgMainAss.MSG_MDM_BANK_SSERVICE,
                MsgMainAss.ASS_BK_SET_STORAGE_OR_BAKE_OUT,
                StoreAndDrawListen);
        }
        /// <summary>
        /// 玩家存钱 取钱
        /// </summary>
        private void RemoveListen() {
            // When the socket singleton is already gone there is nothing to unregister, so
            // teardown is skipped instead of dereferencing null. Each call removes the handler
            // registered for one main/assistant pair.
            if (PlatFormSocket.Instance != null) {
                // 移除打开银行结果
                PlatFormSocket.Instance.RemoveProcess(
                MsgMainAss.MSG_MDM_BANK_SSERVICE,
                MsgMainAss.ASS_BK_OPEN_BANK);
                // 转账结果
                PlatFormSocket.Instance.RemoveProcess(
                    MsgMainAss.MSG_MDM_BANK_SSERVICE,
                    MsgMainAss.ASS_BK_TRANS_MONEY);
                // 转账记录
                PlatFormSocket.Instance.RemoveProcess(
                    MsgMainAss.MSG_MDM_BANK_SSERVICE,
                    MsgMainAss.ASS_BK_ONLY_GET_BANK_TRAN_RECORD);
                //玩家存钱 取钱结果
                PlatFormSocket.Instance.RemoveProcess(
                MsgMainAss.MSG_MDM_BANK_SSERVICE,
                MsgMainAss.ASS_BK_SET_STORAGE_OR_BAKE_OUT);
                //查询交易明细
                PlatFormSocket.Instance.RemoveProcess(
                MsgMainAss.MSG_MDM_BANK_SSERVICE,
                MsgMainAss.ASS_BK_HALL_TRANSACTION_RECORD);
            }
        }





        /// <summary>
        /// 转账结果
        /// </summary>
        public void OnTransferResult(bool result, string tip) {
            // Public, so code outside the transfer listener can raise the same result event;
            // TransferListen calls it exactly once per parsed reply.
            var e = new HNBankTransferResultEvent();
            e.Result = result;
            e.Tip = tip;
            EventCenter.Instance.TriggerEvent(e);
        }

        /// <summary>
        /// 转账记录请求
        /// </summary>
        /// <param name="logs"></param>
        private void OnTransferLogsProcess(List<object> logs) {
            // Each element is cast back to the record type, so an element of any other type throws
            // InvalidCastException here. An empty input list still raises a success event, with an
            // empty list.
            List<NET_HALL_BANK_TRANSLOG_RESULT> resultLogs =
                new List<NET_HALL_BANK_TRANSLOG_RESULT>();
            foreach (var item in logs) {
                resultLogs.Add((NET_HALL_BANK_TRANSLOG_RESULT)item);
            }
            var e = new HNRequestDetailResultEvent();
            e.list = resultLogs;
            e.isSuccess = true;
            EventCenter.Instance.TriggerEvent(e);
        }

        /// <summary>
        /// 打开银行
        /// </summary>
        private void OnOpenBankMessage(bool IsOpen, string tip) {
            // The IsOpen parameter shadows the field of the same name; the event gets whatever the
            // caller passed.
            var e = new HNBankOpenEvent();
            e.Result = IsOpen;
            e.Tip = tip;
            EventCenter.Instance.TriggerEvent(e);
        }

        /// <summary>
        /// 修改密码请求
        /// </summary>
        /// <param name="IsSuccess"></param>
        /// <param name="tip"></param>
        private void OnMondifyPsdMessage(bool IsSuccess, string tip) {
            // Carries the outcome chosen by ModifyPsdListen's switch; the tip text is already
            // user-facing.
            HNBankModifyPsdEvent e = new HNBankModifyPsdEvent();
            e.Result = IsSuccess;
            e.Tip = tip;
            EventCenter.Instance.TriggerEvent(e);
        }

        /// <summary>
        /// 存钱取钱
        /// </summary>
        /// <param name="isSuccess"></param>
        /// <param name="tip"></param>
        private void OnStoreAndDrawMessage(bool isSuccess, string tip) {
            // Raised by StoreAndDrawListen only for a success with a recognised operate type or
            // for one of the four known failure codes.
            HNBankSoreAndDrawResultEvent e = new HNBankSoreAndDrawResultEvent();
            e.Result = isSuccess;
            e.Tip = tip;
            EventCenter.Instance.TriggerEvent(e);
        }





        /// <summary>
        /// 请求打开银行
        /// </summary>
        public void RequestOpenBank() {
            HNLogger.Log("请求打开银行", "BankLogic", "RequestOpenBank");
            // With no socket the method returns without sending or raising HNBankOpenEvent, so a
            // screen waiting on that event gets no reply.
            if (PlatFormSocket.Instance == null) {
                return;
            }
            // The request has no body; OpenBankListen handles the answer and refreshes both
            // balances.
            PlatFormSocket.Instance.SendData(
                MsgMainAss.MSG_MDM_BANK_SSERVICE,
                MsgMainAss.ASS_BK_OPEN_BANK,
                OpenBankListen);
        }

        /// <summary>
        /// 请求转账
        /// </summary>
        public void RequestTransfer(string DestNickName, int DestUid, bool UseDestUid, string psd, long money) {
            // The log line includes only the destination nickname and the amount; the password is
            // not logged.
            String message =
                string.Format("请求转账,DestNickName:{0},money:{1}",
                DestNickName, money);
            HNLogger.Log(message, "BankLogic", "RequestTransfer");
            // A zero or negative amount is dropped silently: nothing is sent and no transfer
            // result event is raised.
            if (money <= 0) {
                return;
            }
            MSG_GR_S_TransferMoney data = new MSG_GR_S_TransferMoney();
            data.i64Money = money;
            data.destUserID = DestUid;
            data.UserID = GameController.Instance.UserContent.Detail.UserID;

            // The self-transfer check compares user IDs, so it runs only when the destination is
            // chosen by ID. With bUseDestID 0, DestUid is still copied into the struct, but the
            // flag is 0.
            if (UseDestUid) {
                data.bUseDestID = 1;
                if (DestUid == GameController.Instance.UserContent.Detail.UserID) {
                    HNLogger.Log("不能转账给自己", "BankLogic", "RequestTransfer");
                    // Shows the popup for 2.0 seconds and returns before anything is sent.
                    PopMessageView.Instance.ShowPopMessage("不能转账给自己", 2.0f);
                    return;
                }

            } else {
                data.bUseDestID = 0;
            }
            // Array.Copy copies the whole encoded name, so a name longer than szNickName throws
            // ArgumentException. A shorter one leaves the rest of the field as it was.
            var bytes = HNNetToolKit.Instance
                .StringToSbyteArray(GameController.Instance.UserContent.Detail.NickName);
            Array.Copy(bytes, data.szNickName, bytes.Length);

            var bytes2 = HNNetToolKit.Instance
                .StringToSbyteArray(DestNickName);
            Array.Copy(bytes2, data.szDestNickName, bytes2.Length);

            // Only the MD5Encrypt result of the typed password goes into szMD5Pass; the plain text
            // is never copied into the struct.
            String psdCopy = HNEnctryptTools.MD5Encrypt(psd);
            var bytes1 = HNNetToolKit.Instance.StringToSbyteArray(psdCopy);
            Array.Copy(bytes1, data.szMD5Pass, bytes1.Length);

            // TransferListen receives the reply and also triggers a RequestOpenBank refresh on
            // success.
            PlatFormSocket.Instance.SendData(
              MsgMainAss.MSG_MDM_BANK_SSERVICE,
              MsgMainAss.ASS_BK_TRANS_MONEY,
              data,
              TransferListen);
        }

        /// <summary>
        /// 请求转账记录
        /// </summary>
        public void RequestTransferLog(int pageCount) {
            // pageCount is sent as dwCount without any range check, and TransferLogsListen handles
            // the reply.
            TMSG_GP_BankTranRecordReq data = new TMSG_GP_BankTranRecordReq();
            data.dwUserID = GameController.Instance.UserContent.Detail.UserID;
            data.dwCount = pageCount;
            PlatFormSocket.Instance.SendData(
              MsgMainAss.MSG_MDM_BANK_SSERVICE,
              MsgMainAss.ASS_BK_ONLY_GET_BANK_TRAN_RECORD,
              data,
              TransferLogsListen);
        }

        /// <summary>
        /// 请求存钱
        /// </summary>
        public void RequestStoreMoney(long money) {
            HNLogger.Log("BankLogic-->StoreMoney-->.....");
            // Same guard as transfer: a zero or negative amount is logged as an error, and no
            // request or event follows.
            if (money <= 0) {
                string tip = string.Format("money:{0}<0", money);
                HNLogger.ErrorInfo(tip, "BankLogic", "StoreMoney");
                return;
            }
            bank_op_normal data = new bank_op_normal();
            data._operate_type = MsgMainAss.HB_BANK_STORAGE;
            data._user_id = GameController.Instance.UserContent.Detail.UserID;
            data._game_id = 0;
            // Store sends the BankPsd bytes cached by the last OpenBankListen, not a password
            // typed by the user. Until a bank open has succeeded, BankPsd holds its initial
            // contents. All 50 elements are copied, so _szMD5Pass must hold at least 50.
            Array.Copy(BankPsd, data._szMD5Pass, BankPsd.Length);
            data._money = money;
            if (Common.GameConfig.DebugModule) {
                string message = string.Format("money:{0}", money);
                HNLogger.Log(message, "BankLogic", "StoreMoney");
            }
            // The reply is handled by StoreAndDrawListen, which is also the handler registered in
            // AddListen.
            PlatFormSocket.Instance.SendData(
               MsgMainAss.MSG_MDM_BANK_SSERVICE,
               MsgMainAss.ASS_BK_SET_STORAGE_OR_BAKE_OUT,
               data,
               StoreAndDrawListen);
        }

        /// <summary>
        /// 请求取钱
        /// </summary>
        public void RequestGetMoney(long money, string password) {
            // A zero or negative amount is logged and dropped without an event.
            if (money <= 0) {
                string tip = string.Format("money:{0}<0", money);
                HNLogger.ErrorInfo(tip, "BankLogic", "RequestGetMoney");
                return;
            }
            bank_op_normal data = new bank_op_normal();
            // HB_BANK_GET is the value StoreAndDrawListen checks to move money from bank to wallet
            // when the reply arrives.
            data._operate_type = MsgMainAss.HB_BANK_GET;
            data._user_id = GameController.Instance.UserContent.Detail.UserID;
            data._game_id = 0;
            // Unlike store, withdraw hashes the password passed in by the caller instead of using
            // the cached BankPsd.
            String psdCopy = HNEnctryptTools.MD5Encrypt(password);
            var bytes = HNNetToolKit.Instance.StringToSbyteArray(psdCopy);
            Array.Copy(bytes, data._szMD5Pass, bytes.Length);
            data._money = money;
            PlatFormSocket.Instance.SendData(
               MsgMainAss.MSG_MDM_BANK_SSERVICE,
               MsgMainAss.ASS_BK_SET_STORAGE_OR_BAKE_OUT,
               data,
               StoreAndDrawListen);

        }

        /// <summary>
        /// 修改密码
        /// </summary>
        public void RequestModifyPsd(string oldpsd, string newpsd) {
            // Init runs before any array is written, and the two hashed passwords are then copied
            // into their own fields.
            NET_HALL_BANK_MODPSWD data = new NET_HALL_BANK_MODPSWD();
            data.Init();
            // The user ID is sent as 0 here, not the current user's ID as in the other bank
            // requests.
            data._user_id = 0;
            String psdCopy = HNEnctryptTools.MD5Encrypt(oldpsd);
            var bytes = HNNetToolKit.Instance.StringToSbyteArray(psdCopy);
            Array.Copy(bytes, data.szOldPswd, bytes.Length);
            // psdCopy and bytes are reused for the new password after the old one has already been
            // copied out.
            psdCopy = HNEnctryptTools.MD5Encrypt(newpsd);
            bytes = HNNetToolKit.Instance.StringToSbyteArray(psdCopy);
            Array.Copy(bytes, data.szNewPswd, bytes.Length);
            // ModifyPsdListen maps the reply's handle code to one of four results.
            PlatFormSocket.Instance.SendData(
               MsgMainAss.MSG_MDM_BANK_SSERVICE,
               MsgMainAss.ASS_BK_HALL_MODIFY_PSWD,
               data,
               ModifyPsdListen);
        }





        /// <summary>
        /// 转账结果监听
        /// </summary>
        /// <param name="package"></param>
        private void TransferListen(IProtocol package) {
            var MainID = package.MainID;
            var AssID = package.AssID;
            var HandleCode = package.HandleCode;
            bool result = false;
            string message = string.Empty;
            // If the body size does not match MSG_GR_S_TransferMoney, the listener returns with no
            // result event at all.
            MSG_GR_S_TransferMoney data = new MSG_GR_S_TransferMoney();
             if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), data.GetType())) {
                return;
            }
            data = (MSG_GR_S_TransferMoney)
                HNNetToolKit.Instance.BytesToStruct(package.GetData(), data.GetType());
            // On success, the detailed message is built only when the reply's UserID is the
            // current user; otherwise the result is true with an empty message. Afterwards
            // RequestOpenBank re-fetches both balances, so OpenBankListen refreshes the money
            // figures.
            if (HandleCode == MsgMainAss.HC_BK_SUCCESS) {
                result = true;
                if (data.UserID == GameController.Instance.UserContent.Detail.UserID) {
                    string nickname =
                        HNNetToolKit.Instance.SbyteArrayToString(data.szDestNickName);
                    // Both the requested amount (i64Money) and the amount actually credited
                    // (i64ActualTransfer) are shown, so any fee is visible as their difference.
                    message = (string.Format(
                        "到账通知,您已经给用户{0}({1})转账{2}金币.@扣除手续费实际到帐:{3}金币",
                        nickname, data.destUserID, data.i64Money, data.i64ActualTransfer));

                }
                //刷新
                this.RequestOpenBank();

            } else {
                result = false;
                // On failure, i64ActualTransfer carries a different server value per code: the
                // minimum single amount, the required multiple, or the current bank balance. For
                // example, HC_BK_NEED_TRAN_MONEY with i64ActualTransfer 100 yields a message
                // saying the amount must be a whole multiple of 100.
                switch (HandleCode) {
                    case MsgMainAss.HC_BK_MONEY_ERROR:
                        message = "转账错误";
                        break;
                    case MsgMainAss.HC_BK_PSD_ERROR:
                        message = "您输入的密码没有通过验证，请重新输入密码！";
                        break;
                    case MsgMainAss.HC_BK_MIN_TRAN_MONEY:
                        message = "您暂时还不可以转帐，银行存款未达到单次最低转账金额";
                        break;
                    case MsgMainAss.HC_BK_MIN_TRAN_ONCE_MONEY:
                        message = string.Format(
                            "转帐不成功，单次转帐金额必须大于{0}金币。",
                            data.i64ActualTransfer);
                        break;
                    case MsgMainAss.HC_BK_NEED_TRAN_MONEY:
                        message = string.Format(
                            "转帐不成功！转帐金额必须是{0}的整数倍。",
                            data.i64ActualTransfer);
                        break;
                    case MsgMainAss.HC_BK_NO_ENOUGH_MONEY_FOR_TRAN:
                        // Here i64ActualTransfer is shown as the bank balance and i64Money as the
                        // attempted amount. With 300 and 500, the text says the bank holds only
                        // 300 against a transfer of 500.
                        message = string.Format(
                            "转帐不成功！您银行中只有{0}金币，不够支付本次转帐{1}金币。",
                            data.i64ActualTransfer, data.i64Money);
                        break;
                    case MsgMainAss.HC_BK_LIMIT_MORNY_EVERYDAY:
                        message = "您今天转账的数额达到了最高限度! 建议输入小一些的数值，再转账试试。";
                        break;
                    case MsgMainAss.HC_BK_NEED_MOBLIE:
                        message = "请先绑定手机号，再使用赠送功能";
                        break;
                    case MsgMainAss.HC_BK_USER_NO_EXIST:
                        message = "转帐目标不存在,请查实帐号再试!";
                        break;
                    // Any handle code not listed above falls through to this generic network-busy
                    // message.
                    default:
                        message = "网络拥塞,存入失败!请稍后再试!";
                        break;

                }
            }
            // Every parsed reply, success or failure, ends in exactly one
            // HNBankTransferResultEvent.
            OnTransferResult(result, message);
        }

        /// <summary>
        /// 转账记录
        /// </summary>
        /// <param name="package"></param>
        private void TransferLogsListen(IProtocol package) {
            var MainID = package.MainID;
            var AssID = package.AssID;
            var HandleCode = package.HandleCode;
            // The success code comes from BankTransferLogResponsesCode, not MsgMainAss like the
            // other listeners.
            if (HandleCode == BankTransferLogResponsesCode.rs_hall_bank_translog_ok) {
                byte[] bytes = package.GetData();
                NET_HALL_BANK_TRANSLOG_RESULT pkg = new NET_HALL_BANK_TRANSLOG_RESULT();
                // The body is split into consecutive NET_HALL_BANK_TRANSLOG_RESULT records and
                // returned as a List<object>, which OnTransferLogsProcess casts back.
                var logs = HNNetToolKit.Instance.BytesToStructArray(bytes, pkg.GetType());
                OnTransferLogsProcess(logs);
            } else {
                // Any other handle code raises a failed event with a null list, so listeners must
                // check isSuccess before using list.
                HNRequestDetailResultEvent e =
                    new HNRequestDetailResultEvent();
                e.list = null;
                e.isSuccess = false;
                EventCenter.Instance.TriggerEvent(e);
            }
        }

        /// <summary>
        /// 打开银行监听
        /// </summary>
        /// <param name="package"></param>
        private void OpenBankListen(IProtocol package) {
            HNLogger.Log("BankLogic-->OpenBankListen--->");

            // 这个是应答
            var HandleCode = package.HandleCode;
            // On failure, the current IsOpen field is reported: false unless an earlier open
            // succeeded.
            if (HandleCode == MsgMainAss.OPEN_BANKER_FAIL) {
                OnOpenBankMessage(IsOpen, "打开银行失败,请稍后再试!");
            } else {
                // Any handle code other than OPEN_BANKER_FAIL is treated as success, and the body
                // is parsed as TMSG_GP_BankInfo.
                TMSG_GP_BankInfo data = new TMSG_GP_BankInfo();
                data = (TMSG_GP_BankInfo)
                       HNNetToolKit.Instance.BytesToStruct(package.GetData(), data.GetType());
                nVer = data.nVer;
                sbyte[] psdCopy = data.szTwoPassword;
                // Caches the second password for later store requests. The copy length is the
                // source array's length, so it must not exceed BankPsd's 50 elements.
                Array.Copy(psdCopy, BankPsd, psdCopy.Length);

                //重置钱
                GameController.Instance.UserContent.Detail.BankMoney = data.i64Bank;
                GameController.Instance.UserContent.Detail.Money = data.i64Wallet;

                // Once set, IsOpen is never reset to false anywhere in this class.
                IsOpen = true;
                OnOpenBankMessage(IsOpen, "成功打开银行");
            }
        }

        /// <summary>
        /// 修改密码监听
        /// </summary>
        private void ModifyPsdListen(IProtocol package) {
            var MainID = package.MainID;
            var AssID = package.AssID;
            var HandleCode = package.HandleCode;
            byte[] bytes = package.GetData();
            // MODIFY_BANK_PSD_HANDLER_RESULT is the only code reported as success; any unlisted
            // code reports an unknown error.
            switch (HandleCode) {
                case MsgMainAss.MODIFY_BANK_PSD_ERROR:
                    OnMondifyPsdMessage(false, "银行密码修改错误");
                    break;
                case MsgMainAss.MODIFY_BANK_PSD_HANDLER_RESULT:
                    OnMondifyPsdMessage(true, "银行密码修改成功");
                    break;
                case MsgMainAss.MODIFY_BANK_PSD_OLD_ERROR:
                    OnMondifyPsdMessage(false, "银行旧密码错误");
                    break;
                default:
                    OnMondifyPsdMessage(false, "未知错误");
                    break;
            }
        }

        /// <summary>
        /// 存钱，取钱监听
        /// </summary>
        private void StoreAndDrawListen(IProtocol package) {
            var HandleCode = package.HandleCode;
            byte[] bytes = package.GetData();
            // Only the success branch parses the body; the failure codes need just the handle
            // code.
            switch (HandleCode) {
                case MsgMainAss.HALL_BANK_SUCCESS:
                    bank_op_normal data = new bank_op_normal();
                    // A wrong-sized success body returns silently, so neither balance changes and
                    // no event is raised.
                    if (!HNNetToolKit.Instance.AssertSize(bytes.Length, data.GetType())) {
                        return;
                    }
                    data = (bank_op_normal)
                            HNNetToolKit.Instance.BytesToStruct(bytes, data.GetType());
                    // The amount applied locally comes from the reply, not from the request that
                    // was sent.
                    var money = data._money;
                    // Withdraw example: a reply with _money 500, starting from BankMoney 1000 and
                    // Money 200, leaves BankMoney 500 and Money 700.
                    if (data._operate_type == MsgMainAss.HB_BANK_GET) {
                        //取钱
                        GameController.Instance.UserContent.Detail.BankMoney -= money;
                        GameController.Instance.UserContent.Detail.Money += money;
                        OnStoreAndDrawMessage(true, "取款成功");
                    }
                    // Store applies the reverse move; a success reply whose operate type matches
                    // neither constant changes nothing and raises no event.
                    if (data._operate_type == MsgMainAss.HB_BANK_STORAGE) {
                        //存钱
                        GameController.Instance.UserContent.Detail.BankMoney += money;
                        GameController.Instance.UserContent.Detail.Money -= money;
                        OnStoreAndDrawMessage(true, "存款成功");
                    }
                    break;
                case MsgMainAss.HALL_BANK_NO_USER:
                    OnStoreAndDrawMessage(false, "没有找到用户");
                    break;
                case MsgMainAss.GM_USER_WRONG_PWD:
                    OnStoreAndDrawMessage(false, "错误密码");
                    break;
                case MsgMainAss.NOT_MASTER_MONEY:
                    OnStoreAndDrawMessage(false, "余额不足");
                    break;
                case MsgMainAss.HALL_BANK_IN_ROOM_ERR:
                    OnStoreAndDrawMessage(false, "房间中不能进行存取操作");
                    break;
                // Unknown codes are only logged, so no result event reaches the UI.
                default:
                    HNLogger.Log("存钱，取钱结果监听返回未知错误");
                    break;

            }
        }


        /// <summary>
        /// 销毁自己
        /// </summary>
        public void DestroySelf() {
            // Public entry to the private Destroy; it unregisters handlers but does not clear
            // cached state.
            Destroy();
        }

    }
}
