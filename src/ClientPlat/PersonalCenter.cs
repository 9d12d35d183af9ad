/*
 * Sends personal-account requests over the platform socket: nickname/UID lookups, logo and
 * password changes, phone binding, SMS verification codes, and user and player info. It turns the
 * socket replies into stored callbacks or EventCenter events. The private constructor calls init,
 * which registers reply handlers for five (main, assistant) ID pairs, and DestroySelf removes them
 * and drops the stored callbacks. Bind and verify-code results go to one callback each, set by the
 * Add/Clear methods, while the other replies are raised as HallEvent events. CurrentMotifyType
 * links a logo or password request to the later modify-result reply, so a second change sent
 * before the first reply arrives relabels that reply.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace ClientPlat
{
    public class PersonalCenter : HNSingleton<PersonalCenter>
    {
        /// <summary>
        /// Set by MondifyUserLogo and MondifyUserPSD before sending. ModefyUserInfoListen reads it
        /// to label the result event, because that handler reads nothing from the reply body.
        /// </summary>
        private ModifyType CurrentMotifyType;

        /// <summary>
        /// Single subscriber slot: AddBingCallback replaces any earlier callback rather than adding
        /// to it, and the same holds for savecode.
        /// </summary>
        private CallBackArg<uint, uint> bindResult;

        private string newNickName;

        /// <summary>
        /// Cached values read by ModefyUserInfoListen: newSign for the ModifySign case and newSex
        /// for the ModifySex case.
        /// </summary>
        private string newSign;

        private string newWechat;

        private bool newSex;

        private int newLogoId;

        private CallBackArg<string> savecode;

        /// <summary>
        /// Private, so instances come only through the HNSingleton base; reply handlers are
        /// registered here once per instance.
        /// </summary>
        private PersonalCenter()
        {
            this.init();
        }

        public void AddBingCallback(CallBackArg<uint, uint> callback)
        {
            this.bindResult = callback;
        }

        public void ClearBingCallback()
        {
            this.bindResult = null;
        }

        /// <summary>
        /// Called from BindPhoneListen with the command type and result taken from the reply; with
        /// no callback registered, the result is only logged.
        /// </summary>
        private void BindResult(uint type, uint result)
        {
            if (this.bindResult != null)
            {
                this.bindResult.Invoke(type, result);
            }
            HNLogger.Log("PersonalCenter-->BindPhoneResult==>result:" + result, null, null);
        }

        public void AddVerifyCodeCallback(CallBackArg<string> savecode)
        {
            this.savecode = savecode;
        }

        public void ClearVerifyCodeCallback()
        {
            this.savecode = null;
        }

        /// <summary>
        /// Called from VerifyCodeListen with the decoded code; with no callback registered, the
        /// code is dropped and only the receipt is logged.
        /// </summary>
        private void SaveVerify(string code)
        {
            if (this.savecode != null)
            {
                this.savecode.Invoke(code);
            }
            HNLogger.Log("PersonalCenter-->SaveVerify==>code received", null, null);
        }

        private void ClearEvent()
        {
            this.bindResult = null;
            this.savecode = null;
        }

        public void init()
        {
            this.AddListen();
        }

        /// <summary>
        /// Unregisters all five handler pairs and clears both callbacks; after this, replies on
        /// those IDs are no longer routed to this instance.
        /// </summary>
        public void DestroySelf()
        {
            this.RemoveListen();
            this.ClearEvent();
        }

        /// <summary>
        /// _nType 1 sends a nickname and asks for its UID. The reply comes back on the same (115,
        /// 13) pair and is decoded by QueryNickOrUidListen.
        /// </summary>
        public void QueryUidByNickname(string nickName)
        {
            MSG_GP_NickNameID_t req = default(MSG_GP_NickNameID_t);
            sbyte[] byteNickName = HNNetToolKit.Instance.StringToSbyteArray(nickName);
            Array.Copy(byteNickName, req._nickname, byteNickName.Length);
            req._nType = 1;
            PlatFormSocket.Instance.SendData(115u, 13u, req);
        }

        /// <summary>
        /// _nType 0 sends a UID and asks for its nickname, matching QueryNickOrUidListen, which
        /// reads a reply with _nType 0 as carrying a nickname.
        /// </summary>
        public void QueryNicknameByUid(int uid)
        {
            MSG_GP_NickNameID_t req = default(MSG_GP_NickNameID_t);
            req._user_id = uid;
            req._nType = 0;
            PlatFormSocket.Instance.SendData(115u, 13u, req);
        }

        /// <summary>
        /// Marks the pending change as a logo change before the request goes out, so a later
        /// modify-result reply is reported as ModifyLogo.
        /// </summary>
        public void MondifyUserLogo(int logoID)
        {
            this.CurrentMotifyType = ModifyType.ModifyLogo;
            MSG_GP_S_SET_LOGO request = default(MSG_GP_S_SET_LOGO);
            uint userID = (uint)GameController.Instance.UserContent.Detail.UserID;
            request.dwUserID = userID;
            request.iLogoID = (uint)logoID;
            PlatFormSocket.Instance.SendData(113u, 1u, request);
            this.newLogoId = logoID;
            HNLogger.Log("PersonalCenter-->MondifyUserLogo-->logoID:" + logoID, null, null);
        }

        /// <summary>
        /// Both passwords go through HNEnctryptTools.MD5Encrypt, and only those results are copied
        /// into the request; the typed text itself is not sent.
        /// </summary>
        public void MondifyUserPSD(string oldpsd, string newpsd)
        {
            this.CurrentMotifyType = ModifyType.ModifyPsd;
            string str = "修改密码";
            HNLogger.Log(str, "PersonalCenter", "MondifyUserPSD");
            MSG_GP_S_ChPassword request = default(MSG_GP_S_ChPassword);
            request.Init();
            string hardId = "222222";
            sbyte[] songByteHardID = HNNetToolKit.Instance.StringToSbyteArray(hardId);
            // Array.Copy writes just the encoded bytes and leaves the rest of the field untouched;
            // an encoding longer than the field makes it throw ArgumentException before anything
            // is sent.
            Array.Copy(songByteHardID, request.szHardID, songByteHardID.Length);
            request.dwUserID = GameController.Instance.UserContent.Detail.UserID;
            string oldPassMd5 = HNEnctryptTools.MD5Encrypt(oldpsd);
            sbyte[] songByteOldPass = HNNetToolKit.Instance.StringToSbyteArray(oldPassMd5);
            Array.Copy(songByteOldPass, request.szMD5OldPass, songByteOldPass.Length);
            string newPassMd5 = HNEnctryptTools.MD5Encrypt(newpsd);
            sbyte[] songByteNewPass = HNNetToolKit.Instance.StringToSbyteArray(newPassMd5);
            Array.Copy(songByteNewPass, request.szMD5NewPass, songByteNewPass.Length);
            PlatFormSocket.Instance.SendData(115u, 3u, request);
        }

        public void ModifyNickName(string nickName)
        {
        }

        public void ModifySignature(string sign)
        {
        }

        public void ModifyWechat(string wechatNum)
        {
        }

        public void ModifySex(bool isBoy)
        {
        }

        /// <summary>
        /// IsBind true sends command type 1 and false sends 0. It shares the (112, 2) pair with
        /// BindPhoneNumber, so both replies come back through BindPhoneListen to bindResult.
        /// </summary>
        public void BindPhone(bool IsBind, string phone)
        {
            MSG_GP_S_BindMobile request = default(MSG_GP_S_BindMobile);
            request.Init();
            request.dwUserID = (uint)GameController.Instance.UserContent.Detail.UserID;
            if (IsBind)
            {
                request.dwCommanType = 1u;
            }
            else
            {
                request.dwCommanType = 0u;
            }
            sbyte[] byteMobileNo = HNNetToolKit.Instance.StringToSbyteArray(phone);
            Array.Copy(byteMobileNo, request.szMobileNo, byteMobileNo.Length);
            PlatFormSocket.Instance.SendData(112u, 2u, request);
        }

        /// <summary>
        /// nType is fixed at 4, and the current user's nickname is sent along with the phone. The
        /// code arrives through VerifyCodeListen and is passed to the savecode callback.
        /// </summary>
        public void RequestSmsVerifyCode(string phone)
        {
            MSG_GP_SmsVCode request = default(MSG_GP_SmsVCode);
            request.Init();
            request.nType = 4u;
            string nickName = GameController.Instance.UserContent.Detail.NickName;
            sbyte[] byteName = HNNetToolKit.Instance.StringToSbyteArray(nickName);
            Array.Copy(byteName, request.szName, byteName.Length);
            sbyte[] byteMobileNo = HNNetToolKit.Instance.StringToSbyteArray(phone);
            Array.Copy(byteMobileNo, request.szMobileNo, byteMobileNo.Length);
            PlatFormSocket.Instance.SendData(117u, 1u, request);
        }

        /// <summary>
        /// Same command-type rule as BindPhone, but this request carries the numeric verification
        /// code and sets no user ID.
        /// </summary>
        public void BindPhoneNumber(bool IsBind, string phone, uint verifyCode)
        {
            MSG_GP_S_BindPhone request = default(MSG_GP_S_BindPhone);
            request.Init();
            if (IsBind)
            {
                request.dwCommanType = 1u;
            }
            else
            {
                request.dwCommanType = 0u;
            }
            sbyte[] byteMobileNo = HNNetToolKit.Instance.StringToSbyteArray(phone);
            Array.Copy(byteMobileNo, request.szMobileNo, byteMobileNo.Length);
            request.szTestCode = verifyCode;
            PlatFormSocket.Instance.SendData(112u, 2u, request);
        }

        /// <summary>
        /// Unlike the queries above, the reply handler is passed with the send instead of being
        /// registered in AddListen; GetUserInfoListen tells this lookup apart from the ID lookup by
        /// assistant ID 12 versus 11.
        /// </summary>
        public void RequestUserInfoByNick(string nickName)
        {
            MSG_GP_S_GetUserInfo_GetBy_Name req = default(MSG_GP_S_GetUserInfo_GetBy_Name);
            req.nickName = HNNetToolKit.Instance.StringToSbyteArray(nickName);
            PlatFormSocket.Instance.SendData(115u, 12u, req, new PrecessPackage(this.GetUserInfoListen));
        }

        public void RequestUserInfoByID(int id)
        {
            MSG_GP_UserInfo_GetByID req = default(MSG_GP_UserInfo_GetByID);
            req.dwUserID = id;
            PlatFormSocket.Instance.SendData(115u, 11u, req, new PrecessPackage(this.GetUserInfoListen));
        }

        /// <summary>
        /// The reply handler is passed with the send, so GetPlayerInfoListen runs for the (143, 1)
        /// reply without an AddListen entry.
        /// </summary>
        public void RequetPlayerInfoById(int id)
        {
            MSG_GP_S_GET_PLAYER_INFO sendMsg = default(MSG_GP_S_GET_PLAYER_INFO);
            sendMsg.userId = id;
            PlatFormSocket.Instance.SendData(143u, 1u, sendMsg, new PrecessPackage(this.GetPlayerInfoListen));
        }

        /// <summary>
        /// A reply whose size does not match MSG_GP_PLAYER_INFO is dropped silently, so no
        /// GetPlayerInfoResultEvent is raised and callers get nothing.
        /// </summary>
        public void GetPlayerInfoListen(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            MSG_GP_PLAYER_INFO playerInfo = new MSG_GP_PLAYER_INFO();
            playerInfo.Init();
            if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), playerInfo.GetType()))
            {
                return;
            }
            playerInfo = (MSG_GP_PLAYER_INFO)HNNetToolKit.Instance.BytesToStruct(package.GetData(), playerInfo.GetType());
            HallEvent.GetPlayerInfoResultEvent getPlayerInfoResult = new HallEvent.GetPlayerInfoResultEvent(playerInfo);
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(getPlayerInfoResult, null, false);
        }

        /// <summary>
        /// The size check drops malformed replies without an event. An assistant ID other than 12
        /// or 11 leaves EventType as the event's constructor set it.
        /// </summary>
        private void GetUserInfoListen(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            MSG_GP_UsrInfo_Detail detail = default(MSG_GP_UsrInfo_Detail);
            if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), detail.GetType()))
            {
                return;
            }
            detail = (MSG_GP_UsrInfo_Detail)HNNetToolKit.Instance.BytesToStruct(package.GetData(), detail.GetType());
            HallEvent.GetUserInfoResultEvent getUserInfoResult = new HallEvent.GetUserInfoResultEvent(detail);
            if (assID == 12u)
            {
                getUserInfoResult.EventType = HallEvent.HNHallEventID.Hall_GetUserInfoByNickName_Event;
            }
            else if (assID == 11u)
            {
                getUserInfoResult.EventType = HallEvent.HNHallEventID.Hall_GetUserInfoByID_Event;
            }
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(getUserInfoResult, null, false);
        }

        /// <summary>
        /// Checks the pair again although it is registered only for (112, 2); a mismatch is logged
        /// and a size mismatch returns silently, and in both cases no callback runs.
        /// </summary>
        private void BindPhoneListen(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            uint handcode = package.HandleCode;
            if (mainID == 112u && assID == 2u)
            {
                byte[] data = package.GetData();
                MSG_GP_R_BindMobile result = default(MSG_GP_R_BindMobile);
                if (!HNNetToolKit.Instance.AssertSize(data.Length, result.GetType()))
                {
                    return;
                }
                result = (MSG_GP_R_BindMobile)HNNetToolKit.Instance.BytesToStruct(data, result.GetType());
                this.BindResult(result.dwCommanType, result.dwCommanResult);
            }
            else
            {
                HNLogger.Log("hand out package error!!!", null, null);
                HNLogger.Log(" currunt function-> MainID:" + 112u + "AssID:" + 2u, null, null);
                HNLogger.Log(string.Concat(new object[]
				{
					"currunt package->MainID:",
					mainID,
					",AssID:",
					assID
				}), null, null);
            }
        }

        /// <summary>
        /// The reply echoes the name and phone, which are only logged; only szVCode is decoded and
        /// passed on to SaveVerify.
        /// </summary>
        private void VerifyCodeListen(IProtocol package)
        {
            uint mainId = package.MainID;
            uint asiID = package.AssID;
            uint handcode = package.HandleCode;
            if (mainId == 117u && asiID == 1u)
            {
                byte[] data = package.GetData();
                MSG_GP_SmsVCode result = default(MSG_GP_SmsVCode);
                if (!HNNetToolKit.Instance.AssertSize(data.Length, result.GetType()))
                {
                    return;
                }
                result = (MSG_GP_SmsVCode)HNNetToolKit.Instance.BytesToStruct(data, result.GetType());
                sbyte[] szName = result.szName;
                string nickname = HNNetToolKit.Instance.SbyteArrayToString(szName);
                HNLogger.Log("PersonalCenter-->VerifyCodeListen->nickname:" + nickname, null, null);
                sbyte[] szMob = result.szMobileNo;
                string phone = HNNetToolKit.Instance.SbyteArrayToString(szMob);
                HNLogger.Log("PersonalCenter-->VerifyCodeListen->phone:" + phone, null, null);
                sbyte[] szCode = result.szVCode;
                string code = HNNetToolKit.Instance.SbyteArrayToString(szCode);
                this.SaveVerify(code);
            }
            else
            {
                HNLogger.Log("hand out package error!!!", null, null);
                HNLogger.Log(" currunt function-> MainID:" + 117u + "AssID:" + 1u, null, null);
                HNLogger.Log(string.Concat(new object[]
				{
					"currunt package->MainID:",
					mainId,
					",AssID:",
					asiID
				}), null, null);
            }
        }

        /// <summary>
        /// Registered for assistant IDs 5 and 6: 5 reports success and may update local user data,
        /// 6 reports failure. The reply's HandleCode is passed through to the event unchanged.
        /// </summary>
        private void ModefyUserInfoListen(IProtocol package)
        {
            uint mainId = package.MainID;
            uint asiID = package.AssID;
            uint handcode = package.HandleCode;
            bool result = false;
            if (asiID == 5u)
            {
                result = true;
                // Only the ModifySex and ModifySign cases touch local state, writing the cached
                // newSex or newSign into the user detail; the other types change nothing here.
                switch (this.CurrentMotifyType)
                {
                    case ModifyType.ModifyLogo:
                        break;
                    case ModifyType.ModifyNickname:
                        break;
                    case ModifyType.ModifyPsd:
                        break;
                    case ModifyType.ModifySex:
                        GameController.Instance.UserContent.Detail.IsBoy = this.newSex;
                        if (this.newSex)
                        {
                            GameController.Instance.UserContent.Detail.IsBoy = true;
                        }
                        else
                        {
                            GameController.Instance.UserContent.Detail.IsBoy = false;
                        }
                        break;
                    case ModifyType.ModifySign:
                        GameController.Instance.UserContent.Detail.Sign = this.newSign;
                        break;
                    case ModifyType.ModifyWechat:
                        break;
                }
            }
            if (asiID == 6u)
            {
                result = false;
            }
            // Raised for every reply, labelled with CurrentMotifyType from the last logo or
            // password request rather than anything read from the reply.
            HallEvent.HNHallModifyUserInfoResultEvent resultEvent = new HallEvent.HNHallModifyUserInfoResultEvent();
            resultEvent.MotifyType = this.CurrentMotifyType;
            resultEvent.Result = result;
            resultEvent.handleCode = (int)handcode;
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(resultEvent, null, false);
        }

        /// <summary>
        /// A size mismatch drops the reply. Otherwise _nType 0 means the reply holds a nickname,
        /// and any other value means it holds a UID in _user_id.
        /// </summary>
        private void QueryNickOrUidListen(IProtocol package)
        {
            byte[] data = package.GetData();
            MSG_GP_NickNameID_t nickOrUid = default(MSG_GP_NickNameID_t);
            if (!HNNetToolKit.Instance.AssertSize(data.Length, nickOrUid.GetType()))
            {
                return;
            }
            nickOrUid = (MSG_GP_NickNameID_t)HNNetToolKit.Instance.BytesToStruct(data, nickOrUid.GetType());
            HallEvent.HNQueryNickOrUidResultEvent resultevent = new HallEvent.HNQueryNickOrUidResultEvent();
            if (nickOrUid._nType == 0)
            {
                resultevent.isNickName = true;
                resultevent.NickName = HNNetToolKit.Instance.SbyteArrayToString(nickOrUid._nickname);
            }
            else
            {
                resultevent.isNickName = false;
                resultevent.Uid = nickOrUid._user_id;
            }
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(resultevent, null, false);
        }

        /// <summary>
        /// Each pair registered here is removed again in RemoveListen, and both modify-result IDs,
        /// 5 and 6, share one handler.
        /// </summary>
        private void AddListen()
        {
            PlatFormSocket.Instance.AddProcess(115u, 6u, new PrecessPackage(this.ModefyUserInfoListen));
            PlatFormSocket.Instance.AddProcess(115u, 5u, new PrecessPackage(this.ModefyUserInfoListen));
            PlatFormSocket.Instance.AddProcess(112u, 2u, new PrecessPackage(this.BindPhoneListen));
            PlatFormSocket.Instance.AddProcess(117u, 1u, new PrecessPackage(this.VerifyCodeListen));
            PlatFormSocket.Instance.AddProcess(115u, 13u, new PrecessPackage(this.QueryNickOrUidListen));
        }

        private void RemoveListen()
        {
            PlatFormSocket.Instance.RemoveProcess(115u, 5u);
            PlatFormSocket.Instance.RemoveProcess(115u, 6u);
            PlatFormSocket.Instance.RemoveProcess(112u, 2u);
            PlatFormSocket.Instance.RemoveProcess(117u, 1u);
            PlatFormSocket.Instance.RemoveProcess(115u, 13u);
        }
    }
}
