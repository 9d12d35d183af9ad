/*
 * Drives the client's account sign-in and registration: guest registration, name/password login,
 * WeChat authorization login, phone-code login and session reconnect. Each path builds a protocol
 * struct and sends it through ModuleContent or PlatFormSocket. Server replies arrive at the
 * handlers that BindLoginListener registers in the constructor and RemoveLoginListener drops in
 * Dispose, and they are turned into hall events pushed through ModuleContent.PushEvent. The chosen
 * login type, account and WeChat profile are saved in HNDataSave, which AutoLogin and
 * WXNoAuthLogin read later to skip steps. SMS and password-reset calls go over HTTP through
 * HNHttpDwon, with URLs built by WebConfig and results handed straight to the caller's callback.
 */
using UnityEngine;
using Protocol;
using Common;
using HallInterface;
using RoomInterface;
using CellInteraction;
using System.Collections.Generic;
using ClientPlat;
using System;
using Tools;
using EventHandleModel;
using DG.Tweening;
using Utils = Content.Utils;

namespace UserInterface
{
    public class UserContent : GameContent
    {
        /// <summary>
        /// Single user record for this content, exposed as Detail. The login, sync, extended-head
        /// and VIP handlers write into it, and Relogin reads the session from it.
        /// </summary>
        UserInfo _UserInfo = new UserInfo();

        /// <summary>
        /// Used only by the WeChat path. The result is reported at the authorization stage, not
        /// after the server accepts the account.
        /// </summary>
        public delegate void LoginCallBack(bool success, string msg);
        /// <summary>
        /// Holds the WeChat caller between LoginWX and AuthLoginCallback. A second LoginWX call
        /// before the reply replaces it, and it is cleared once it has been invoked.
        /// </summary>
        LoginCallBack _LoginCallBack;

        /// <summary>
        /// Handlers are live from construction until Dispose, so replies can be handled even before
        /// any login call is made from this instance.
        /// </summary>
        public UserContent()
            : base()
        {
            //订阅登陆协议
            BindLoginListener();
        }

        /// <summary>
        /// Removes exactly the set that BindLoginListener adds; the two lists must be changed
        /// together.
        /// </summary>
        public override void Dispose()
        {
            RemoveLoginListener();
        }

        #region 游客登陆
        public void FastLogin()
        {
            // Saving "Fast" makes AutoLogin repeat a guest registration on the next start.
            HNDataSave.Instance.SetString("LogType", "Fast");

            // Type 0 with every optional argument empty. Inside AccountRegister the only strings
            // copied are the device identifier, plus the fixed byte and uint fields.
            AccountRegister(0, null, null, null, null, 0, null, null);
        }
        #endregion

        #region 密码登陆
        /// <summary>
        /// The password string is copied unchanged into the szMD5Pass field by AccountLoginByName.
        /// No hashing happens here, unlike Register, which runs MD5Encrypt first.
        /// </summary>
        public void NormalLogin(string account, string password)
        {
            // Records the login type for AutoLogin. Only the account is saved here; AutoLogin's
            // Normal branch also needs a saved "password" value and returns false without one.
            HNDataSave.Instance.SetString("LogType", "Normal");
            HNDataSave.Instance.SetString("account", account);

            AccountLoginByName(account, password);
        }

        /// <summary>
        /// Sends the same request as NormalLogin but leaves the saved "LogType" and "account"
        /// values untouched.
        /// </summary>
        public void FastLoginByRegisterInfo(string account, string password)
        {
            AccountLoginByName(account, password);
        }
        #endregion

        #region 微信登陆
        //通过授权登陆，但只推送消息
        public void LoginWX(LoginCallBack callback)
        {
            // Stored before either branch, so both the cached and the authorized path see the same
            // callback.
            _LoginCallBack = callback;

            // With an earlier WeChat login and a cached openid, authorization is skipped and
            // registration is sent from the saved profile.
            if(HNDataSave.Instance.GetString("LogType")=="WeiXin" && !string.IsNullOrEmpty(HNDataSave.Instance.GetString("openid")))
            {
                WXNoAuthLogin();
            }
            else
            {
                // The type is saved before authorization finishes, so it stays "WeiXin" even if
                // authorization fails.
                HNDataSave.Instance.SetString("LogType", "WeiXin");

                // Asynchronous; the outcome arrives in AuthLoginCallback.
                GarreTro.Social.Authorize(Platform.WEIXIN, AuthLoginCallback);
            }
        }

        //过不通过授权登陆
        public void WXNoAuthLogin()
        {
            // Reads the profile that AuthLoginCallback saved on a previous successful
            // authorization.
            string openid = HNDataSave.Instance.GetString("openid");
            string screen_name = HNDataSave.Instance.GetString("screen_name");
            string gender = HNDataSave.Instance.GetString("gender");
            string profile_image_url = HNDataSave.Instance.GetString("profile_image_url");

            // An empty openid, for example after SwitchAccount cleared it, falls back to a full
            // authorization.
            if(string.IsNullOrEmpty(openid))
            {
                GarreTro.Social.Authorize(Platform.WEIXIN, AuthLoginCallback);

                return;
            }

            // On this path _LoginCallBack is never invoked; the result reaches the UI only through
            // the register event.
            ShowMsg("开始注册账号");

            // Type 2 registration; the nickname goes to szWeiXinName, the avatar URL to szHeadUrl,
            // and the openid to szUionID. Sex is always 0.
            AccountRegister(2, null, null, null, screen_name, 0, profile_image_url, openid);
        }

        //先注销授权
        void DeleteAuthCallback(Platform platform, int stCode, Dictionary<string, string> message)
        {
            // Runs authorization again whatever stCode is, so control returns to AuthLoginCallback
            // with a fresh result.
            GarreTro.Social.Authorize(platform, AuthLoginCallback);
        }

        /// <summary>
        /// Any stCode other than 200 reports failure; a 200 can still carry a WeChat errcode, which
        /// is checked first.
        /// </summary>
        void AuthLoginCallback(Platform platform, int stCode, Dictionary<string, string> message)
        {
            if (stCode == 200)
            {
                //获取微信原始码超时
                if(platform == Platform.WEIXIN && message.ContainsKey("errcode"))
                {
                    // The raw errcode is shown to the user before it is handled.
                    MessageBox.Show("登陆错误:" + message["errcode"]);

                    // For "40001" the authorization is deleted and restarted, and the method
                    // returns without invoking or clearing _LoginCallBack. The same callback
                    // therefore receives the result of the retry.
                    if (message["errcode"] == "40001")
                    {
                        GarreTro.Social.DeleteAuthorization(Platform.WEIXIN, DeleteAuthCallback);

                        return;
                    }

                    // Every other errcode counts as a failed authorization and ends the flow.
                    if (_LoginCallBack != null)
                        _LoginCallBack(false, "微信登陆授权失败");
                    _LoginCallBack = null;
                    return;
                }

                // The Dictionary indexer throws KeyNotFoundException if any of these four keys is
                // missing from a 200 reply.
                string openid = message["openid"];
                string screen_name = message["screen_name"];
                string gender = message["gender"];
                string profile_image_url = message["profile_image_url"];

                // Saved so that the next LoginWX or WXNoAuthLogin can register without authorizing
                // again.
                HNDataSave.Instance.SetString("openid", openid);
                HNDataSave.Instance.SetString("screen_name", screen_name);
                HNDataSave.Instance.SetString("gender", gender);
                HNDataSave.Instance.SetString("profile_image_url", profile_image_url);

                ClientPlat.RegisterType ty = RegisterType.FAST;
                if (platform == Platform.WEIXIN)
                    ty = RegisterType.WEIXIN;
                else if (platform == Platform.QQ)
                    ty = RegisterType.WEIXIN;

                ShowMsg("微信登陆授权成功");
                // Success is reported here, before the server has answered the registration sent
                // below.
                if (_LoginCallBack != null)
                    _LoginCallBack(true, "微信登陆授权成功");
                    

                ShowMsg("开始注册账号");

                // Same registration request as WXNoAuthLogin, built from the values just received.
                AccountRegister(2, null, null, null, screen_name, 0, profile_image_url, openid);
            }
            else
            {
                if (_LoginCallBack != null)
                    _LoginCallBack(false, "微信登陆授权失败");
            }

            // Reached after success or a status failure, so a later authorization cannot fire a
            // stale callback.
            _LoginCallBack = null;
        }
        #endregion

        #region 账号登陆
        public void Register(string account, string password, string verifyCode, string inviteCode="")
        {
            // Type 1: the password is MD5-hashed before sending, and an empty inviteCode is
            // skipped inside AccountRegister.
            AccountRegister(1, account, HNEnctryptTools.MD5Encrypt(password), verifyCode, null, 0, null, null, inviteCode);
        }
        #endregion

        #region 自动登陆
        /// <summary>
        /// Returns true when a login request was started, not when it succeeded. Unknown types, and
        /// Normal without a saved account and password, return false. A null typestring throws, and
        /// the callback is used only by the WeiXin branch.
        /// </summary>
        public bool AutoLogin(string typestring, LoginCallBack call)
        {
            if (typestring.CompareTo("WeiXin") == 0)
            {
                LoginWX(call);
            }
            else if (typestring.CompareTo("Normal") == 0)
            {
                string account = HNDataSave.Instance.GetString("account");
                string password = HNDataSave.Instance.GetString("password");

                if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password))
                    return false;

                NormalLogin(account, password);
            }
            else if (typestring.CompareTo("Fast") == 0)
            {
                FastLogin();
            }
            else
            {
                return false;
            }

            return true;
        }
        #endregion

        #region 请求验证码
        /// <summary>
        /// 请求注册验证码
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="callback"></param>
        public void RequestRegisterSMSCode(string phone, CallBackArg<HNHttpDwon> callback)
        {
            // The result goes directly to the caller's callback; nothing in this class reads it.
            string ResetPhoneUrl = WebConfig.Instance.GetRegistCodeUrl(phone);
            HNHttpDwon.DoGet(ResetPhoneUrl, callback).StartDown();
        }

        /// <summary>
        /// 请求异地登陆验证码
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="callback"></param>
        public void RequestExceptionLoginSMSCode(string phone, CallBackArg<HNHttpDwon> callback)
        {
            // Uses the same URL builder as RequestLoginVerifyCode, so both send an identical GET
            // for a given phone.
            string splitUrl = WebConfig.Instance.GetLoginPhoneBindUrl(phone);
            HNHttpDwon.DoGet(splitUrl, callback).StartDown();
        }


        /// <summary>
        /// 请求手机登陆验证码
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="callback"></param>
        public void RequestLoginVerifyCode(string phone, CallBackArg<HNHttpDwon> callback)
        {
            string ResetPhoneUrl = WebConfig.Instance.GetLoginPhoneBindUrl(phone);
            HNHttpDwon.DoGet(ResetPhoneUrl, callback).StartDown();
        }

        /// <summary>
        /// 请求绑定账户
        /// </summary>
        /// <param name="phoneStr"></param>
        /// <param name="accountStr"></param>
        /// <param name="callback"></param>
        public void RequstSmsBindPhone(string phoneStr, string accountStr, CallBackArg<HNHttpDwon> callback)
        {
            // Same URL builder as RequstResetSms.
            string ResetPhoneUrl = WebConfig.Instance.GetResetPsdUrl(phoneStr, accountStr);
            HNHttpDwon.DoGet(ResetPhoneUrl, callback).StartDown();
        }


        /// <summary>
        /// 修改密码验证
        /// </summary>
        /// <param name="Phonestr"></param>
        /// <param name="AccountStr"></param>
        /// <param name="VerifyCode"></param>
        /// <param name="callback"></param>
        public void RequestChangePassword(string Phonestr, string AccountStr, string VerifyCode, CallBackArg<HNHttpDwon> callback)
        {
            // Builds a verification-check URL from phone, account and code and sends a GET.
            string ResetPhoneUrl = WebConfig.Instance.CheckVerifyCodeUrl(Phonestr, AccountStr, VerifyCode);
            HNHttpDwon.DoGet(ResetPhoneUrl, callback).StartDown();
        }

        /// <summary>
        /// 请求修改密码
        /// </summary>
        /// <param name="account"></param>
        /// <param name="md5Pds"></param>
        /// <param name="callback"></param>
        public void RequestModifyPass(string phoneNum, string account, string veriryCode, string md5Pds, CallBackArg<HNHttpDwon> callback)
        {
            // The target URL carries phone, account and code, while the hashed password travels in
            // the POST body.
            string ResetPasswordUrl = WebConfig.Instance.ResetPasswordUrl(phoneNum, account, veriryCode);
            HNHttpDwon down = HNHttpDwon.DoPost(ResetPasswordUrl, callback);
            // The form field must be added before StartDown begins the request.
            down.AddPostParam("Pwd", md5Pds);
            down.StartDown();
        }


        #endregion

        /// <summary>
        /// Returns the name-login page for any argument, including null.
        /// </summary>
        public override UIPageBase RequestEnter(object o)
        {
            if (o == null)
                return CreateLoginByName();
            else
            {
                return CreateLoginByName();
            }
        }

        UIPageBase CreateLoginByName()
        {
            // Loads the login prefab and registers it with the game controller, so the page is
            // managed there.
            LoginView Login = UIPageBase.Create<LoginView>("UIPrefabs/LoginUI");
            this.gameController.AddPage(Login);
            return Login;
        }

        UIPageBase CreateLoginByPhone()
        {
            // Builds the same page as CreateLoginByName and then switches its UILogin view with
            // ShowType(1).
            UIPageBase Login = CreateLoginByName();
            UILogin login = Login.GetComponent<UILogin>();
            login.ShowType(1);

            return Login;
        }

        public override Transform CreateEntry(object o)
        {
            // This content supplies no entry transform.
            return null;
        }

        #region //账号系统

        /// <summary>
        /// 账号注册
        /// </summary>
        /// <param name="type"></param>
        /// <param name="account"></param>
        /// <param name="psd"></param>
        /// <param name="code"></param>
        /// <param name="wxname"></param>
        /// <param name="sex"></param>
        /// <param name="hurl"></param>
        /// <param name="udid"></param>
        void AccountRegister(byte type, string account, string psd, string code,//验证码
            string wxname, byte sex, string hurl, string udid ,string inviteCode="")
        {
            // byFromPhone is always 1 and byFastRegister carries the type: 0 from FastLogin, 1
            // from Register, 2 from the WeChat paths.
            MSG_GP_S_Register reg = new MSG_GP_S_Register();
            reg.byFromPhone = 1;
            reg.byFastRegister = type;


            string log = string.Format("开始注册,注册类型：{0}", type);
            ShowMsg(log);

            //机器码
            string HardID = UnityEngine.SystemInfo.deviceUniqueIdentifier;
            // Written for every registration type, even when no account or password is given.
            Utils.CopyStringToSbyte(HardID, ref reg.szHardID);
            //账号
            if (!string.IsNullOrEmpty(account))
            {
                Utils.CopyStringToSbyte(account, ref reg.szName);
            }

            //密码
            if (!string.IsNullOrEmpty(psd))
            {
                Utils.CopyStringToSbyte(psd, ref reg.szPswd);
            }

            reg.LogonTimes = 0;

            if (!string.IsNullOrEmpty(wxname))
            {
                Utils.CopyStringToSbyte(wxname, ref reg.szWeiXinName);
            }


            reg.byBoy = sex;

            if (!string.IsNullOrEmpty(hurl))
            {
                Utils.CopyStringToSbyte(hurl, ref reg.szHeadUrl);
            }
            if (!string.IsNullOrEmpty(udid))
            {
                Utils.CopyStringToSbyte(udid, ref reg.szUionID);
            }
            if (!string.IsNullOrEmpty(code))
            {
                Utils.CopyStringToSbyte(code, ref reg.vertifyCode);
            }
            if (!string.IsNullOrEmpty(inviteCode))
            {
                Utils.CopyStringToSbyte(inviteCode, ref reg.inviteCode);
            }
            // The same hardware-type value 1 is set in both login structs below.
            reg.iHardType = 1u;
            // Records the type of the registration now in flight, just before it is sent.
            cRegisterType = type;
            // Sent with main ID 99 and assist ID 0. Replies under main ID 99 reach RegisterListen,
            // which BindLoginListener registers on that same number.
            ModuleContent.SendData(99u, 0u, reg);
        }


        #endregion

        /// <summary>
        /// Type byte of the most recent registration request.
        /// </summary>
        byte cRegisterType;

        private void AccountLoginByName(string account, string psd)
        {
            // Sent through ModuleContent. Replies under MDM_GP_LOGON are dispatched to
            // LoginMessageListen and the other handlers that BindLoginListener registers.
            MSG_GP_S_LogonByNameStruct info = new MSG_GP_S_LogonByNameStruct();
            Utils.CopyStringToSbyte(account, ref info.szName);
            Utils.CopyStringToSbyte(psd, ref info.szMD5Pass);
            info.iHardType = 1u;
            string HardID = UnityEngine.SystemInfo.deviceUniqueIdentifier;
            Utils.CopyStringToSbyte(HardID, ref info.szMathineCode);

            ModuleContent.SendData((int)MainType.MDM_GP_LOGON, ((int)LogonCode.MDM_GP_LOGON_BY_NAME), info);
        }

        /// <summary>
        /// 手机密码登陆
        /// </summary>
        /// <param name="account"></param>
        /// <param name="code"></param>
        public void AccountLoginByPhone(string account, string code)
        {
            // Unlike the name login, this sends through PlatFormSocket.Instance directly rather
            // than ModuleContent.
            MSG_GP_S_LogonByPhoneStruct info = new MSG_GP_S_LogonByPhoneStruct();

            Utils.CopyStringToSbyte(account, ref info.szName);
            Utils.CopyStringToSbyte(code, ref info.szCode);
            info.iHardType = 1u;
            string HardID = UnityEngine.SystemInfo.deviceUniqueIdentifier;
            Utils.CopyStringToSbyte(HardID, ref info.szMathineCode);

            PlatFormSocket.Instance.SendData((int)MainType.MDM_GP_LOGON, ((int)LogonCode.MSG_GP_S_LOGON_BY_PHONE), info);
        }

        /// <summary>
        /// 其实ID在其它端登陆
        /// </summary>
        /// <param name="package"></param>
        void RecvOtherLogin(IProtocol package)
        {
            // The packet body is not read; receiving the code alone raises the notice.
            NotifyOtherLoginHallEvent noticeEvent = new NotifyOtherLoginHallEvent();
            ModuleContent.PushEvent(noticeEvent);
        }

        void ChangeVipState(IProtocol package)
        {
            MSG_GP_S_UserMemberData vipinfo = new MSG_GP_S_UserMemberData();

            byte[] bytes = package.GetData();

            // This size check uses GetDataSize, whereas the other handlers use the byte array's
            // Length. On a mismatch nothing changes.
            if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), vipinfo.GetType()))
            {
                return;
            }

            vipinfo = (MSG_GP_S_UserMemberData)HNNetToolKit.Instance.BytesToStruct(bytes, vipinfo.GetType());
            // The setter writes through to Detail.VipValue.
            VipPremission = vipinfo.iMemberValue;

            HallInterface.HallView hall = gameController.GetPage<HallInterface.HallView>();
            // Refreshes the crown on the hall page so the new VIP value shows.
            hall.ShowCrown(null);

            Debug.Log("收到VIP改变值的包");
        }

        #region 网络监听
        public void BindLoginListener()
        {
            // Both the success and off-site codes share LoginMessageListen, which decides the
            // outcome from the error field inside the body.
            ModuleContent.AddProcess((int)MainType.MDM_GP_LOGON, ((int)LogonCode.MDM_GP_LOGON_SUCCESS), LoginMessageListen);

            //地理位置不同登陆
            ModuleContent.AddProcess((int)MainType.MDM_GP_LOGON, ((int)LogonCode.MDM_GP_LOGON_OFFSITE), LoginMessageListen);

            ModuleContent.AddProcess((int)MainType.MDM_GP_LOGON,
                ((int)LogonCode.MSG_GP_S_ACCOUNT_LOCK), AccountLockListen);

            ModuleContent.AddProcess((int)MainType.MDM_GP_LOGON,
                ((int)LogonCode.MSG_GP_S_ACCOUNT_LOGON_OFFSITE), LoginOffsiteMessageListen);

            ModuleContent.AddProcess((int)MainType.MDM_GP_LOGON,
                ((int)LogonCode.MDM_GP_RELOGON_SUCCESS), ReloginListen);

            ModuleContent.AddProcess((int)MainType.MDM_GP_LOGON,
                ((int)LogonCode.MSG_GP_R_OTHER_LOGON), RecvOtherLogin);

            // Registered by main ID only, so every assist ID under the VIP protocol reaches
            // ChangeVipState.
            ModuleContent.AddProcess((int)MainType.MDM_GP_VIP_PROTOCOL, ChangeVipState);

            // Main ID 99 matches the value AccountRegister sends with.
            ModuleContent.AddProcess(99u, RegisterListen);

            ModuleContent.AddProcess((int)MainType.MDM_GP_USER_SERVICE,
                (int)UserServiceCode.MDM_GP_DATA_SYNC, SyncUserData);

            ModuleContent.AddProcess((int)MainType.MDM_GP_USER_SERVICE,
                (int)UserServiceCode.MSG_GP_DATA_EXT_HEAD, ExtUserHeadUpdate);
        }

        public void RemoveLoginListener()
        {
            // Each call mirrors one AddProcess in BindLoginListener, keyed the same way: by main
            // and assist ID, or by main ID alone.
            ModuleContent.RemoveProcess((int)MainType.MDM_GP_LOGON, ((int)LogonCode.MDM_GP_LOGON_SUCCESS));
            ModuleContent.RemoveProcess((int)MainType.MDM_GP_LOGON, ((int)LogonCode.MDM_GP_LOGON_OFFSITE));
            ModuleContent.RemoveProcess((int)MainType.MDM_GP_LOGON, ((int)LogonCode.MSG_GP_S_ACCOUNT_LOCK));
            ModuleContent.RemoveProcess((int)MainType.MDM_GP_LOGON, ((int)LogonCode.MSG_GP_S_ACCOUNT_LOGON_OFFSITE));
            ModuleContent.RemoveProcess((int)MainType.MDM_GP_LOGON, ((int)LogonCode.MDM_GP_RELOGON_SUCCESS));
            ModuleContent.RemoveProcess((int)MainType.MDM_GP_LOGON, ((int)LogonCode.MSG_GP_R_OTHER_LOGON));

            ModuleContent.RemoveProcess((int)MainType.MDM_GP_USER_SERVICE,
                 (int)UserServiceCode.MDM_GP_DATA_SYNC);
            ModuleContent.RemoveProcess((int)MainType.MDM_GP_USER_SERVICE,
                 (int)UserServiceCode.MSG_GP_DATA_EXT_HEAD);
            ModuleContent.RemoveProcess((int)MainType.MDM_GP_VIP_PROTOCOL);
            ModuleContent.RemoveProcess(99u);
        }

        #region 扩展头像
        public void SendExtHead()
        {
            // The request has no body. The reply is handled by ExtUserHeadUpdate, and
            // UpdateUserInfo sends this after every successful login.
            ModuleContent.SendData((ushort)MainType.MDM_GP_USER_SERVICE, (int)UserServiceCode.MSG_GP_DATA_EXT_HEAD);
        }

        public void ExtUserHeadUpdate(IProtocol package)
        {
            byte[] bytes = package.GetData();
            // The raw bytes go to UserInfo's parser without a size check here.
            _UserInfo.ReadExtHeadProtocol(ref bytes);
        }
        #endregion

        #region 拉取用户数据
        public void SendSyncUserData()
        {
            // The request has no body; the reply is parsed by SyncUserData.
            ModuleContent.SendData((ushort)MainType.MDM_GP_USER_SERVICE, (int)UserServiceCode.MDM_GP_DATA_SYNC);
        }

        void SyncUserData(IProtocol package)
        {
            MSG_GP_S_UserSyncData data = new MSG_GP_S_UserSyncData();

            byte[] bytes = package.GetData();

            // A size mismatch drops the packet silently, and Detail keeps its old values.
            if (!HNNetToolKit.Instance.AssertSize(bytes.Length, data.GetType()))
            {
                return;
            }

            data = (MSG_GP_S_UserSyncData)HNNetToolKit.Instance.BytesToStruct(bytes, data.GetType());

            // Merges the synced fields into the shared user record.
            Detail.SyncUserData(data);
        }
        #endregion


        /// <summary>
        /// 获取注册消息
        /// </summary>
        /// <param name="package"></param>
        private void RegisterListen(IProtocol package)
        {
            uint MainID = package.MainID;
            uint AssID = package.AssID;
            uint HandleCode = package.HandleCode;

            byte[] bytes = package.GetData();

            string msg = string.Empty;
            bool isSucceed = false;

            string username = string.Empty;
            string psd = string.Empty;

            // The result is carried in HandleCode, not the body. Only code 1 parses the body, and
            // all others report failure with empty name and password. For example, HandleCode 4
            // yields IsSuccess false with the verify-code tip.
            switch (HandleCode)
            {
                case 1://注册成功
                    MSG_GP_S_Register reg = new MSG_GP_S_Register();
                    // If the size check fails on a success reply, the method returns before any
                    // event is pushed, so the UI receives no register notice.
                    if (!HNNetToolKit.Instance.AssertSize(bytes.Length, reg.GetType()))
                    {
                        return;
                    }
                    reg = (MSG_GP_S_Register)HNNetToolKit.Instance.BytesToStruct(bytes, reg.GetType());

                    username = HNNetToolKit.Instance.SbyteArrayToString(reg.szName);
                    psd = HNNetToolKit.Instance.SbyteArrayToString(reg.szPswd);

                    msg = "注册成功";
                    isSucceed = true;

                    OnRegisterMessage(isSucceed, username, psd, msg);
                    break;
                case 0://注册失败
                    msg = "注册失败";

                    OnRegisterMessage(isSucceed, username, psd, msg);
                    break;
                case 2://用户名已存在
                    msg = "用户名已存在";

                    OnRegisterMessage(isSucceed, username, psd, msg);
                    break;
                case 3://非法昵称
                    msg = "非法昵称";

                    OnRegisterMessage(isSucceed, username, psd, msg);
                    break;
                case 4://验证码错误
                    msg = "验证码错误";

                    OnRegisterMessage(isSucceed, username, psd, msg);
                    break;
                case 5://短时间内重复注册
                    msg = "该IP在短时间内多次注册，请稍后再试";
                    OnRegisterMessage(isSucceed, username, psd, msg);
                    break;
                // Unknown codes get the same tip as code 0.
                default:
                    msg = "注册失败";

                    OnRegisterMessage(isSucceed, username, psd, msg);
                    break;
            }
        }

        private void OnRegisterMessage(bool isSuccess, string username, string psd, string tip)
        {
            // Fills the event that hall listeners receive, including the returned name and
            // password on success.
            HallEvent.HNRegisterHallNoticeEvent writeEvent = new HallEvent.HNRegisterHallNoticeEvent();
            writeEvent.IsSuccess = isSuccess;
            writeEvent.UserName = username;
            writeEvent.PassWord = psd;
            writeEvent.tip = tip;

            string log = string.Format("注册结果:success:{0},username:{1}", writeEvent.IsSuccess, writeEvent.UserName);
            ShowMsg(log);

            ShowMsg(tip);
            // The event is pushed last, after both log lines.
            ModuleContent.PushEvent(writeEvent);
        }

        private void AccountLockListen(IProtocol package)
        {
            // The packet is ignored; the lock code alone produces a failed-login notice with a
            // fixed tip.
            string tip = "您好，本帐号已经在其他机器上锁机！请使用正确的机器来登录。";
            OnLoginMessage(false, tip);
        }

        private void LoginOffsiteMessageListen(IProtocol package)
        {
            uint MainID = package.MainID;
            uint AssID = package.AssID;
            uint HandleCode = package.HandleCode;

            // Only HandleCode 50 produces the off-site event; any other code under this assist ID
            // is ignored.
            if (HandleCode == 50u)
            {
                HallEvent.OffsetLoginEvent disEvent = new HallEvent.OffsetLoginEvent();
                // The saved account, which may be empty if NormalLogin never ran, is what fills
                // the event's phone field.
                string account = HNDataSave.Instance.GetString("account");//检查是否存在
                disEvent.phone = account;
                ModuleContent.PushEvent(disEvent);
            }
        }

        /// <summary>
        /// 账号登陆回复
        /// </summary>
        /// <param name="package"></param>
        private void LoginMessageListen(IProtocol package)
        {
            uint MainID = package.MainID;
            uint AssID = package.AssID;
            uint HandleCode = package.HandleCode;

            MSG_GP_SC_LogonData login = new MSG_GP_SC_LogonData();
            // A size mismatch returns before any event, so the UI receives neither success nor
            // failure.
            if (!HNNetToolKit.Instance.AssertSize(package.GetData().Length, login.GetType()))
            {
                return;
            }
            login = (MSG_GP_SC_LogonData)HNNetToolKit.Instance.BytesToStruct(package.GetData(), login.GetType());

            if (login.error == (int)LogonErrorCode.LOGON_SUCCESS)
            {
                // Detail is filled before IsLogin becomes true, so Relogin can never see IsLogin
                // set together with an old session.
                UpdateUserInfo(login);

                IsLogin = true;
                //请求房间信息
                gameController.GetContent<RoomContent>().RequestGameInfoList();

                // The shop content may be absent, hence the null check before requesting the
                // diamond list.
                var shopContent = gameController.GetContent<ShopContent>();

                if (shopContent != null)
                    shopContent.RequestDiamendList();
            }

            string tip = ParseErrorCode(login.error);

            // The hall login notice is pushed for every reply that passes the size check, whether
            // it succeeded or not.
            OnLoginMessage(login.error == 0, tip);

            if(login.error != 0)
            {
                // Non-zero codes also go through DealError, which may push a second, result-level
                // event.
                DealError(login.error);
            }
        }

        private void DealError(int error)
        {
            string errorTip = string.Empty;
            // Becomes NeedRelogin in the pushed event. It is set for invalid credentials, an
            // account taken by another login, a forbidden account and missing player data.
            bool bNetClose = false;
            switch (error)
            {
                case (int)LogonErrorCode.USER_VALIDATA_FAIL:
                    errorTip = "登陆凭证已失效，请退出重新登陆";
                    bNetClose = true;
                    break;
                case (int)LogonErrorCode.USER_ALREADY_EXIST:
                    errorTip = "账号被他人登陆了";
                    bNetClose = true;
                    break;
                case (int)LogonErrorCode.VALIDATA_ROOM_FAIL:
                    errorTip = "房间不存在";
                    break;
                case (int)LogonErrorCode.USER_NOT_FIND:
                    errorTip = "账号不存在";
                    break;
                case (int)LogonErrorCode.USER_VALIDATA_PASS:
                    errorTip = "账号密码不对";
                    break;
                case (int)LogonErrorCode.USER_FORBID_ID:
                    errorTip = "账号禁止登陆";
                    bNetClose = true;
                    break;
                case (int)LogonErrorCode.OFF_SITE_LOGIN_CHECK:
                    // The off-site case pushes its event on the main thread and returns early, so
                    // no NotifyLoginResultEvent is sent for it.
                    Loom.DispatchToMainThread(()=> { 
                        HallEvent.OffsetLoginEvent disEvent = new HallEvent.OffsetLoginEvent();
                        string account = HNDataSave.Instance.GetString("account");//检查是否存在
                        disEvent.phone = account;
                        ModuleContent.PushEvent(disEvent);
                     }, false, true);
                    return;
                case (int)LogonErrorCode.GET_USER_DATA_ERROR:
                    errorTip = "玩家数据不存在";
                    bNetClose = true;
                    break;
                case (int)LogonErrorCode.PHONE_NOT_EXIST:
                    errorTip = "该手机号不存";
                    break;
                case (int)LogonErrorCode.CHECKMSG_FAIL:
                    errorTip = "验证码不正确";
                    break;
                // Codes not listed here push nothing from this method.
                default:
                    return;
            }

            // For example, USER_FORBID_ID arrives here with its tip and NeedRelogin true, while
            // USER_NOT_FIND arrives with NeedRelogin false.
            ModuleContent.PushEvent(new NotifyLoginResultEvent() { tips = errorTip,NeedRelogin=bNetClose });
        }

        private void OnLoginMessage(bool IsSuccess, string tip)
        {
            //发送事件
            HallEvent.HNLoginHallNoticeEvent writeEvent = new HallEvent.HNLoginHallNoticeEvent();
            // Carries the success flag and the tip from ParseErrorCode to hall listeners.
            writeEvent.IsSuccess = IsSuccess;
            writeEvent.CodeTip = tip;

            ModuleContent.PushEvent(writeEvent);
        }

        private string ParseErrorCode(int errorcode)
        {
            // Returned for any code not matched below. The tips mirror DealError and should be
            // kept in step with it.
            string tip = "未知错误";

            switch (errorcode)
            {
                case (int)LogonErrorCode.LOGON_SUCCESS:
                    tip = "登陆成功!";
                    break;
                case (int)LogonErrorCode.USER_VALIDATA_FAIL://登陆凭证已失效，请退出重新登陆
                    tip = "登陆凭证已失效，请退出重新登陆";
                    break;
                case (int)LogonErrorCode.USER_ALREADY_EXIST://账号被他人登录了
                    tip = "账号被他人登陆了";
                    break;
                case (int)LogonErrorCode.VALIDATA_ROOM_FAIL://房间不存在
                    tip = "房间不存在";
                    break;
                case (int)LogonErrorCode.USER_NOT_FIND://账号不存在
                    tip = "账号不存在";
                    break;
                case (int)LogonErrorCode.USER_VALIDATA_PASS://账号密码不对
                    tip = "账号密码不对";
                    break;
                case (int)LogonErrorCode.USER_FORBID_ID://账号禁止登诐
                    tip = "账号禁止登陆";
                    break;
                case (int)LogonErrorCode.OFF_SITE_LOGIN_CHECK://手机二次验证
                    tip = "设备异常,通过手机验证";
                    break;
                case (int)LogonErrorCode.GET_USER_DATA_ERROR://玩家数据不存在
                    tip = "玩家数据不存在";
                    break;
                case (int)LogonErrorCode.PHONE_NOT_EXIST://"该手机号不存"
                    tip = "该手机号不存";
                    break;
                case (int)LogonErrorCode.CHECKMSG_FAIL://"验证码不正确"
                    tip = "验证码不正确";
                    break;
            }

            return tip;
        }
        #endregion


        public bool Relogin()
        {
            // A reconnect needs both an earlier successful login and a non-empty session code;
            // otherwise it returns false without sending.
            if (IsLogin)
            {
                if (string.IsNullOrEmpty(Detail.SessionCode))
                    return false;

                ShowMsg("正在重新登陆");
                // Reuses the user ID, password hash and session from the last login result held in
                // Detail.
                MSG_GP_S_ReConnect disCon = new MSG_GP_S_ReConnect();
                disCon.userID = Detail.UserID;
                Utils.CopyStringToSbyte(Detail.MD5Pass, ref disCon.szMD5Pass);
                Utils.CopyStringToSbyte(Detail.SessionCode, ref disCon.szSession);

                ModuleContent.SendData((int)MainType.MDM_GP_LOGON, ((int)LogonCode.MDM_GP_RELOGON), disCon);

                // True means the request was sent. The outcome arrives later in ReloginListen.
                return true;
            }

            return false;
        }

        private void ReloginListen(IProtocol package)
        {
            uint MainID = package.MainID;
            uint AssID = package.AssID;
            uint HandleCode = package.HandleCode;

            // HandleCode is treated as a login error code here: it is passed on raw, along with
            // its text from ParseErrorCode.
            if (MainID == (uint)MainType.MDM_GP_LOGON
                && AssID == (uint)LogonCode.MDM_GP_RELOGON_SUCCESS)
                gameController.OnReloginResult(HandleCode, ParseErrorCode((int)HandleCode));
        }

        public void SwitchAccount()
        {
            // Cleared first, so a Relogin attempted during the switch is refused.
            IsLogin = false;
            // The pool is destroyed on the calling thread, before the socket work starts.
            HNBehaviourSingleton<HNGamePoolManager>.Instance.DestroyPool();

            // Sockets are closed and desk and player state is cleared on a separate thread, so
            // this method can return before that work finishes.
            Loom.StartSingleThread(() =>
            {
                gameController.RoomContent.CloseRoomSocket();

                gameController.ClosePlatformSocket();

                ShareData.DeskInfoModule.Instance.ClearDeskStatus();
                GameController.Instance.RoomContent.ClearPlayers();
            }, System.Threading.ThreadPriority.Normal, true);

            // Clearing the openid forces the next LoginWX to authorize again, while "LogType"
            // stays "WeiXin".
            if (HNDataSave.Instance.GetString("LogType") == "WeiXin")
                HNDataSave.Instance.SetString("openid", string.Empty);
        }

        /// <summary>
        /// Plain flag: set true only by a successful login reply and false by SwitchAccount.
        /// </summary>
        public bool IsLogin
        {
            get { return _bLogin; }
            set
            {
                _bLogin = value;
            }
        }
        bool _bLogin;

        static Tools.CallBack aol;

        /// <summary>
        /// Same object for the whole lifetime of this content; callers read the live record.
        /// </summary>
        public UserInfo Detail
        {
            get { return _UserInfo; }
        }

        /// <summary>
        /// Has no storage of its own and reads and writes Detail.VipValue.
        /// </summary>
        public int VipPremission
        {
            get
            {
                return Detail.VipValue;
            }
            set
            {
                Detail.VipValue = value;
            }
        }

        #region 登陆
        /// <summary>
        /// 登陆数据
        /// </summary>
        /// <param name="login"></param>
        public void UpdateUserInfo(MSG_GP_SC_LogonData login)
        {
            // The login result is stored before the extended-head request is sent, so the head
            // reply finds the user record already filled.
            _UserInfo.SetLoginResult(login);

            SendExtHead();

            string log = string.Format("用户ID:{0} 昵称:{1} 钱包:{2} 银行:{3}", _UserInfo.UserID, _UserInfo.NickName, _UserInfo.Money, _UserInfo.BankMoney);
            gameController.PrintMsg(log);
        }
        #endregion


        public void UpdateVipData(int premission)
        {
            // Same effect as assigning VipPremission directly.
            VipPremission = premission;
        }

        public bool RequestPremission(VipPermission pre)
        {
            // Checks the current VIP value against the requested permission using UserInfo's
            // static rule.
            return UserInfo.hasPremission(VipPremission, pre);
        }
        public bool CheckPremission(VipPermission pre)
        {
            // Same check as RequestPremission, but also shows the purchase prompt when the
            // permission is missing.
            if (!RequestPremission(pre))
            {
                MessageBox.Show("请在商城购买对应特权以使用该功能");
                return false;
            }
            return true;
        }


        #region 重置密码
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="Phonestr"></param>
        /// <param name="psd"></param>
        /// <param name="code"></param>
        /// <param name="callback"></param>
        public void RequestResetPasswordCodeCheck(string phone, string psd, string code, CallBackArg<HNHttpDwon> callback)
        {
            // Builds the check URL from the three values given and sends a GET; the result goes
            // only to the callback.
            string ResetPhoneUrl = WebConfig.Instance.CheckVerifyCodeUrl(phone, psd, code);
            HNHttpDwon.DoGet(ResetPhoneUrl, callback).StartDown();
        }

        public void RequstResetSms(string phoneStr, string account, CallBackArg<HNHttpDwon> callback)
        {
            // Same URL builder and request as RequstSmsBindPhone.
            string ResetPhoneUrl = WebConfig.Instance.GetResetPsdUrl(phoneStr, account);
            HNHttpDwon.DoGet(ResetPhoneUrl, callback).StartDown();
        }

        public void RequestPasswordMotify(string phone, string account, string code, string psd,
            CallBackArg<HNHttpDwon> callback)
        {
            string ResetPasswordUrl = WebConfig.Instance.ResetPasswordUrl(phone, account, code);
            HNHttpDwon down = HNHttpDwon.DoPost(ResetPasswordUrl, callback);
            // Sends the given password in the "Pwd" form field as passed; no hashing happens in
            // this method.
            down.AddPostParam("Pwd", psd);
            down.StartDown();
        }

        #endregion
    }

    /// <summary>
    /// 别的地方登陆
    /// </summary>
    public class NotifyOtherLoginHallEvent : IDestroy, IEvent
    {

        /// <summary>
        /// Listeners are routed by this ID. The event is pushed by RecvOtherLogin when the
        /// other-login code arrives.
        /// </summary>
        public System.Enum EventType
        {
            get { return HallEvent.HNHallEventID.NotifyOtherLogin; }
        }

        /// <summary>
        /// Returns a fixed description; the event carries no data.
        /// </summary>
        public string ToSring()
        {
            return "其他人登陆了账号";
        }

        public NotifyOtherLoginHallEvent()
            : base()
        {

        }
        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// 登陆通知
    /// </summary>
    public class NotifyLoginResultEvent : IDestroy, IEvent
    {
        /// <summary>
        /// Tip chosen by DealError for the failing login code.
        /// </summary>
        public string tips;
        /// <summary>
        /// True for the codes that DealError marks as needing the connection closed and a fresh
        /// login.
        /// </summary>
        public bool NeedRelogin;

        public System.Enum EventType
        {
            get { return HallEvent.HNHallEventID.NotifyLoginResult; }
        }

        public string ToSring()
        {
            // Describes the event with its type, tip and relogin flag for logging.
            string log = string.Format("EventType:{0} Tip:{1} Relogin:{2}", EventType, tips,NeedRelogin);
            return log;
        }

        public NotifyLoginResultEvent()
            : base()
        {

        }
        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void DestroySelf()
        {

        }
    }
}
