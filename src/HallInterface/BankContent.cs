/*
 * Runs the client side of the bank screen: it opens the bank page, sends bank requests and turns
 * the server's replies into events. The constructor registers two handlers with ModuleContent and
 * Dispose removes the same two. Every reply under MDM_GP_BANK reaches BankActionListen, which
 * branches on the sub id and HandleCode and raises events through ModuleContent.PushEvent. Name
 * lookups come back through GetNameByIDListen, which raises its event through EventCenter instead.
 * The open-bank reply also writes both balances into the shared user detail before its event goes
 * out.
 */
using UnityEngine;
using EventHandleModel;
using Common;
using Tools;

namespace HallInterface
{
    public class BankContent : GameContent
    {
        public BankContent()
        {
            Init();
        }
        private void Init()
        {
            // Registered by main id alone, so every sub id under MDM_GP_BANK reaches
            // BankActionListen, which has to branch on AssID itself.
            ModuleContent.AddProcess(BankContentProtocalID.MDM_GP_BANK, new PrecessPackage(BankActionListen));
            // Registered by main and sub id together, because sub ids restart under each main id:
            // ASS_GP_GET_USER_NAMEBYID and ASS_GP_BANK_OPEN are both 1.
            ModuleContent.AddProcess(BankContentProtocalID.MDM_GP_GET_USER, BankContentProtocalID.ASS_GP_GET_USER_NAMEBYID, new PrecessPackage(GetNameByIDListen));
        }
        public override void Dispose()
        {
            base.Dispose();
            // Removes the same keys Init added; the pair passed for the name handler must match
            // the pair registered, or that handler stays attached after Dispose.
            ModuleContent.RemoveProcess(BankContentProtocalID.MDM_GP_BANK);
            ModuleContent.RemoveProcess(BankContentProtocalID.MDM_GP_GET_USER, BankContentProtocalID.ASS_GP_GET_USER_NAMEBYID);
        }

        #region 操作
        /// <summary>
        /// Read through gameController on each access rather than cached, so the open-bank handler
        /// writes balances into the same Detail object that other screens read.
        /// </summary>
        public UserInterface.UserInfo userInfo
        {
            get { return this.gameController.UserContent.Detail; }
        }

        /// <summary>
        /// The argument is ignored; entering always builds or reuses the bank view and requests
        /// fresh bank data.
        /// </summary>
        public override CellInteraction.UIPageBase RequestEnter(object o)
        {
            return CreateBankView();
        }
        CellInteraction.UIPageBase CreateBankView()
        {
            // Reuses the page if the controller already holds one, so repeated entries show the
            // same BankView instead of loading the prefab again.
            BankView bankView = gameController.GetPage<BankView>();
            if (null == bankView)
            {
                bankView = CellInteraction.UIPageBase.Create<BankView>("UIPrefabs/BankUI");
                gameController.AddPage(bankView);
            }
            else
            {
                bankView.Show();
            }
            // Sent on every entry, new page or reused one, so the balances shown come from a fresh
            // ASS_GP_BANK_OPEN reply handled in BankActionListen.
            RequestOpenBank();
            return bankView;
        }

        public void RequestOpenBank()
        {
            MSG_GP_S_BANK_QUERY mSG_GP_S_BANK_QUERY = new MSG_GP_S_BANK_QUERY();
            mSG_GP_S_BANK_QUERY.dwUserID = this.userInfo.UserID;
            ModuleContent.SendData(BankContentProtocalID.MDM_GP_BANK, BankContentProtocalID.ASS_GP_BANK_OPEN, mSG_GP_S_BANK_QUERY);
        }
        public void RequestStoreMoney(long money)
        {
            // Zero and negative amounts are dropped with no request and no event, so a caller
            // waiting for a reply gets nothing.
            if (money <= 0)
            {
                return;
            }
            // The store request carries only the amount; unlike the draw request it sends no
            // password.
            MSG_GP_S_BANK_SAVE mSG_GP_S_BANK_SAVE = new MSG_GP_S_BANK_SAVE();
            mSG_GP_S_BANK_SAVE.i64Money = money;
            ModuleContent.SendData(BankContentProtocalID.MDM_GP_BANK, BankContentProtocalID.ASS_GP_BANK_SAVE, mSG_GP_S_BANK_SAVE);
        }
        public void RequestGetMoney(long money, sbyte[] Psw)
        {
            if (money <= 0)
            {
                return;
            }
            MSG_GP_S_BANK_GET mSG_GP_S_BANK_GET = new MSG_GP_S_BANK_GET();
            mSG_GP_S_BANK_GET.i64Money = money;
            // Copies Psw.Length entries into the message's fixed array; a Psw longer than that
            // array makes Array.Copy throw before anything is sent.
            System.Array.Copy(Psw, mSG_GP_S_BANK_GET.szMD5Pass,Psw.Length);
            ModuleContent.SendData(BankContentProtocalID.MDM_GP_BANK, BankContentProtocalID.ASS_GP_BANK_GET, mSG_GP_S_BANK_GET);
        }
        public void RequestPresentMoney(long money, int RecieveID, sbyte[] Psw, sbyte[] szName)
        {
            // Unlike the store and draw requests, the amount is sent without a range check, so
            // limits on it come back only as the error codes handled in BankActionListen.
            MSG_GP_S_BankTransfer mSG_GP_S_BankTransfer = new MSG_GP_S_BankTransfer();
            mSG_GP_S_BankTransfer.i64Money = money;
            mSG_GP_S_BankTransfer.UserId = userInfo.UserID;
            mSG_GP_S_BankTransfer.DestId = RecieveID;
            // Both copies are bounded by the 64-entry arrays of MSG_GP_S_BankTransfer; a longer
            // password or name throws, a shorter one leaves the trailing entries at zero.
            System.Array.Copy(Psw, mSG_GP_S_BankTransfer.szMD5Pass, Psw.Length);
            System.Array.Copy(szName, mSG_GP_S_BankTransfer.szName, szName.Length);
            ModuleContent.SendData(BankContentProtocalID.MDM_GP_BANK, BankContentProtocalID.ASS_GP_BANK_TRANSFER, mSG_GP_S_BankTransfer);
        }

        public void RequstPresentGetName(int userID)
        {
            // The reply is handled by GetNameByIDListen and delivered through EventCenter, not
            // ModuleContent.
            MSG_GP_CS_GETUserName mSG_GP_CS_GETUserName = new MSG_GP_CS_GETUserName();
            mSG_GP_CS_GETUserName.dwUserID = userID;
            ModuleContent.SendData(BankContentProtocalID.MDM_GP_GET_USER, BankContentProtocalID.ASS_GP_GET_USER_NAMEBYID, mSG_GP_CS_GETUserName);
        }
        public void RequestPresentRecord(int PageCount // 请求页数
            )
        {
            // Sent under ASS_GP_BANKNEW_TRANS_RECORD, so replies are handled in the sub id 7
            // branch of BankActionListen, one event per reply packet.
            MSG_GP_S_BankTranRecordReq mSG_GP_S_BankQuery = new MSG_GP_S_BankTranRecordReq();
            mSG_GP_S_BankQuery.dwUserID = this.userInfo.UserID;
            mSG_GP_S_BankQuery.dwCount = PageCount;
            ModuleContent.SendData(BankContentProtocalID.MDM_GP_BANK, BankContentProtocalID.ASS_GP_BANKNEW_TRANS_RECORD, mSG_GP_S_BankQuery);
        }

        public void RequestChangePsw(sbyte[] oldPsw, sbyte[] newPsw)
        {
            MSG_GP_S_BANK_MD5PASS mSG_GP_S_BANK_MD5PASS = new MSG_GP_S_BANK_MD5PASS();
            // Each password must fit the 64-entry arrays of MSG_GP_S_BANK_MD5PASS.
            System.Array.Copy(oldPsw, mSG_GP_S_BANK_MD5PASS.szOldMD5Pass, oldPsw.Length);
            System.Array.Copy(newPsw, mSG_GP_S_BANK_MD5PASS.szNewMD5Pass, newPsw.Length);
            ModuleContent.SendData(BankContentProtocalID.MDM_GP_BANK, BankContentProtocalID.ASS_GP_BANK_SET_PASSWORD, mSG_GP_S_BANK_MD5PASS);
        }
        #endregion

        #region 监听
        void BankActionListen(IProtocol package)
        {
            // HandleCode carries the server's result; zero means success for most sub ids, and any
            // non-zero code also passes through the error switch after the sub id branch.
            uint result = package.HandleCode;
            byte[] _buffer = package.GetData();
            if (package.AssID == BankContentProtocalID.ASS_GP_BANK_SAVE)
            {
                if (result == 0)
                {
                    MSG_GP_SC_BAMK_SAVE _data = new MSG_GP_SC_BAMK_SAVE();
                    // AssertSize guards BytesToStruct: a reply whose length doesn't match the
                    // struct is dropped with no event, so a waiting view hears nothing.
                    if (!HNNetToolKit.Instance.AssertSize(_buffer.Length, _data.GetType()))
                    {
                        return;
                    }
                    _data = (MSG_GP_SC_BAMK_SAVE)HNNetToolKit.Instance.BytesToStruct(_buffer, _data.GetType());

                    BankSaveMoneyResult saveResult = new BankSaveMoneyResult(_data);
                    ModuleContent.PushEvent(saveResult);
                }
            }
            else if (package.AssID == BankContentProtocalID.ASS_GP_BANK_OPEN)
            {
                if (result == 0)
                {
                    MSG_GP_SC_BankInfo _data = new MSG_GP_SC_BankInfo();
                    if (!HNNetToolKit.Instance.AssertSize(_buffer.Length, _data.GetType()))
                    {
                        return;
                    }
                    _data = (MSG_GP_SC_BankInfo)HNNetToolKit.Instance.BytesToStruct(_buffer, _data.GetType());

                    BankOpenResult openResult = new BankOpenResult(_data);
                    // The balances are written into the shared user detail before the event is
                    // pushed, so handlers of Bank_Open_Event already see the new Money and
                    // BankMoney.
                    userInfo.Money = openResult.data.i64Wallet;
                    userInfo.BankMoney = openResult.data.i64Bank;

                    ModuleContent.PushEvent(openResult);

                }
            }
            else if (package.AssID == BankContentProtocalID.ASS_GP_BANK_TRANS_RECORD)
            {
                // This branch parses a whole page of records from one packet; RequestPresentRecord
                // in this class asks under ASS_GP_BANKNEW_TRANS_RECORD instead.
                if (result == 0)
                {
                    MSG_GP_SC_BankTranRecords_part1 partOne = new MSG_GP_SC_BankTranRecords_part1();
                    MSG_GP_SC_BankTranRecords data = new MSG_GP_SC_BankTranRecords();
                    MSG_GP_SC_BankTranRecord partList = new MSG_GP_SC_BankTranRecord();

                    // The whole buffer is checked against MSG_GP_SC_BankTranRecords before it is
                    // split by hand.
                    if (!HNNetToolKit.Instance.AssertSize(_buffer.Length, data.GetType()))
                    { return; }

                    // The first nine bytes become the part1 header and the rest the record run; a
                    // 313-byte buffer leaves 304 bytes, two records at the 152 bytes a packed
                    // MSG_GP_SC_BankTranRecord takes.
                    byte[] partOneByte = new byte[9];
                    System.Array.Copy(_buffer, 0, partOneByte, 0, 9);
                    byte[] partListByte = new byte[_buffer.Length - 9];
                    System.Array.Copy(_buffer, 9, partListByte, 0, partListByte.Length);
                    if (!HNNetToolKit.Instance.AssertSize(partOneByte.Length, partOne.GetType()))
                    { return; }

                    partOne = (MSG_GP_SC_BankTranRecords_part1)HNNetToolKit.Instance.BytesToStruct(partOneByte, partOne.GetType());
                    System.Collections.Generic.List<object> ListData = new System.Collections.Generic.List<object>();
                    ListData = HNNetToolKit.Instance.BytesToStructArray(partListByte, partList.GetType());


                    BankPresentRecordResult presentRecordResult = new BankPresentRecordResult();
                    presentRecordResult.TotalCount = partOne.totalCount;
                    presentRecordResult.PageCount = partOne.byCount;
                    presentRecordResult.Page = partOne.Page;
                    presentRecordResult.list = new System.Collections.Generic.List<MSG_GP_SC_BankTranRecord>();
                    // Takes exactly byCount entries from the parsed list, so the header's count,
                    // not the buffer length, decides how many records reach the event.
                    for (int i = 0; i < presentRecordResult.PageCount; i++)
                    {
                        presentRecordResult.list.Add((MSG_GP_SC_BankTranRecord)ListData[i]);
                    }
                    ModuleContent.PushEvent(presentRecordResult);
                }
            }
            else if (package.AssID == BankContentProtocalID.ASS_GP_BANKNEW_TRANS_RECORD)
            {
                // Here success is not zero: code 9 carries one NEWMSG_GP_SC_BankTranRecord and
                // code 10 reports none; neither has a case in the error switch, so each reply
                // raises exactly one event.
                if (result == 9)
                {
                    NEWMSG_GP_SC_BankTranRecord partOne = new NEWMSG_GP_SC_BankTranRecord();

                    if (!HNNetToolKit.Instance.AssertSize(_buffer.Length, partOne.GetType()))
                    { return; }
                    partOne = (NEWMSG_GP_SC_BankTranRecord)HNNetToolKit.Instance.BytesToStruct(_buffer, partOne.GetType());
                    NewBankPresentRecordResult presentRecordResult = new NewBankPresentRecordResult();
                    presentRecordResult.record = partOne;
                    presentRecordResult.noValue = false;
                    ModuleContent.PushEvent(presentRecordResult);
                }
                else if (result == 10)
                {
                    // The buffer is not read for code 10, and record stays null, so listeners must
                    // check noValue first.
                    ModuleContent.PushEvent(new NewBankPresentRecordResult() { noValue = true });
                }


            }
            else if (package.AssID == BankContentProtocalID.ASS_GP_BANK_GET)
            {
                if (result == 0)
                {
                    MSG_GP_SC_BAMK_GET _data = new MSG_GP_SC_BAMK_GET();
                    if (!HNNetToolKit.Instance.AssertSize(_buffer.Length, _data.GetType()))
                    {
                        return;
                    }
                    _data = (MSG_GP_SC_BAMK_GET)HNNetToolKit.Instance.BytesToStruct(_buffer, _data.GetType());
                    BankGetMoneyResult getResult = new BankGetMoneyResult(_data);

                    ModuleContent.PushEvent(getResult);
                }


            }
            else if (package.AssID == BankContentProtocalID.ASS_GP_BANK_SET_PASSWORD)
            {
                if (result == 0)
                {
                    // No payload is parsed here; the event carries a newly constructed
                    // MSG_GP_SC_BANK_MD5PASS.
                    MSG_GP_SC_BANK_MD5PASS _data = new MSG_GP_SC_BANK_MD5PASS();
                    BankChangePswResult modifyResult = new BankChangePswResult(_data);
                    ModuleContent.PushEvent(modifyResult);
                }
                else if (result == BankContentProtocalID.ERR_GP_BANK_Old_PWD_ERROR)
                {
                    // Code 138 has no case in the switch below, so a wrong old password raises
                    // only this event.
                    BankErrorOldPswWrongResult resultError = new BankErrorOldPswWrongResult();
                    ModuleContent.PushEvent(resultError);
                }
            }
            else if (package.AssID == BankContentProtocalID.ASS_GP_BANK_TRANSFER)
            {
                if (result == 0)
                {
                    MSG_GP_SC_BankTransfer _data = new MSG_GP_SC_BankTransfer();
                    if (!HNNetToolKit.Instance.AssertSize(_buffer.Length, _data.GetType()))
                    {
                        return;
                    }
                    _data = (MSG_GP_SC_BankTransfer)HNNetToolKit.Instance.BytesToStruct(_buffer, _data.GetType());
                    BankPresentResult presetResult = new BankPresentResult(_data);

                    ModuleContent.PushEvent(presetResult);
                }


            }

            // Runs after the sub id branch for every reply, so a failure on any bank sub id can
            // raise a shared error event; codes with no case raise nothing.
            if (result != 0)
            {
                switch (result)
                {

                    case BankContentProtocalID.ERROR_Trans_Dest_Not:
                        {
                            // Codes that carry no payload map to a fixed message wrapped in
                            // BankErrorResult for the view to display.
                            string _data = "转账用户不存在!";
                            BankErrorResult errorResult = new BankErrorResult(_data);


                            ModuleContent.PushEvent(errorResult);
                            break;
                        }
                    case BankContentProtocalID.ERROR_USER_BANK_LESS:
                        {
                            // Codes 114 and 115 both parse a MSG_GP_SC_BankTransfer_Less payload
                            // and raise Bank_TransferLess_Event rather than a text error; a size
                            // mismatch drops the reply with no event.
                            MSG_GP_SC_BankTransfer_Less _data = new MSG_GP_SC_BankTransfer_Less();
                            if (!HNNetToolKit.Instance.AssertSize(_buffer.Length, _data.GetType()))
                            {
                                return;
                            }
                            _data = (MSG_GP_SC_BankTransfer_Less)HNNetToolKit.Instance.BytesToStruct(_buffer, _data.GetType());
                            BankTransferLessResult lessResult = new BankTransferLessResult(_data);


                            ModuleContent.PushEvent(lessResult);
                            break;
                        }
                    case BankContentProtocalID.ERROR_USER_BANK_PASSWORD:
                        {
                            string _data = "银行密码不对!";
                            BankErrorResult errorResult = new BankErrorResult(_data);


                            ModuleContent.PushEvent(errorResult);
                            break;
                        }
                    case BankContentProtocalID.ERROR_USER_Bank_Number_lack:
                        {
                            string _data = "银行金额不够!";
                            BankErrorResult errorResult = new BankErrorResult(_data);


                            ModuleContent.PushEvent(errorResult);
                            break;
                        }
                    case BankContentProtocalID.ERROR_USER_TYPE_TRANS:
                        {
                            string _data = "用户类型不能转账!";
                            BankErrorResult errorResult = new BankErrorResult(_data);


                            ModuleContent.PushEvent(errorResult);
                            break;
                        }
                    case BankContentProtocalID.ERROR_USER_Trans_Ban:
                        {
                            string _data = "禁止转账!";
                            BankErrorResult errorResult = new BankErrorResult(_data);


                            ModuleContent.PushEvent(errorResult);
                            break;
                        }
                    case BankContentProtocalID.ERROR_USER_Trans_Less:
                        {
                            MSG_GP_SC_BankTransfer_Less _data = new MSG_GP_SC_BankTransfer_Less();
                            if (!HNNetToolKit.Instance.AssertSize(_buffer.Length, _data.GetType()))
                            {
                                return;
                            }
                            _data = (MSG_GP_SC_BankTransfer_Less)HNNetToolKit.Instance.BytesToStruct(_buffer, _data.GetType());
                            BankTransferLessResult lessResult = new BankTransferLessResult(_data);


                            ModuleContent.PushEvent(lessResult);
                            break;
                        }
                    case BankContentProtocalID.ERROR_USER_Trans_NOTBind_Phone:
                        {
                            string _data = "暂无转账权限!";
                            BankErrorResult errorResult = new BankErrorResult(_data);


                            ModuleContent.PushEvent(errorResult);
                            break;
                        }
                    case BankContentProtocalID.ERR_RANK_GET_MONEY_NO_ENOUGH_MONEY:
                        {
                            string _data = "取钱的金额大于银行存款!";
                            BankErrorResult errorResult = new BankErrorResult(_data);


                            ModuleContent.PushEvent(errorResult);
                            break;
                        }
                    case BankContentProtocalID.ERR_RANK_GET_MONEY_PAD_ERROR:
                        {
                            string _data = "取款密码错误!";
                            BankErrorResult errorResult = new BankErrorResult(_data);


                            ModuleContent.PushEvent(errorResult);
                            break;
                        }
                    case BankContentProtocalID.ERR_RANK_SAVE_MONEY_INVALIDE_VALUE:
                        {
                            string _data = "无效数据请求!";
                            BankErrorResult errorResult = new BankErrorResult(_data);


                            ModuleContent.PushEvent(errorResult);
                            break;
                        }
                }
            }
        }

        void GetNameByIDListen(IProtocol package)
        {
            uint result = package.HandleCode;
            byte[] _buffer = package.GetData();

            // Unlike BankActionListen, a failure here raises nothing, and success goes through
            // EventCenter.TriggerEvent rather than ModuleContent.PushEvent, so listeners must
            // subscribe there.
            if (result == 0)
            {
                MSG_GP_SC_UserName _data = new MSG_GP_SC_UserName();
                if (!HNNetToolKit.Instance.AssertSize(_buffer.Length, _data.GetType()))
                {
                    return;
                }

                _data = (MSG_GP_SC_UserName)HNNetToolKit.Instance.BytesToStruct(_buffer, _data.GetType());
                BankGetNameResult getNameResult = new BankGetNameResult(_data);

                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(getNameResult);
            }

        }

        #endregion

    }
}
