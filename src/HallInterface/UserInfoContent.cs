/*
 * Runs the personal-center module: it opens the user page, sends requests to change the nickname,
 * signature, avatar and phone binding over the game socket, and asks a web endpoint for an SMS
 * code. The constructor registers one reply handler per request under main ID 159, and Dispose
 * removes the same four. Each handler checks the reply's handle code and decodes the fixed-layout
 * payload on success. It then writes the new value into the shared user detail object and pushes
 * an event object for views to react to, while selected error codes push their own events instead.
 * The SMS reply arrives through an HTTP callback, which hands all UI work to the main thread.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using UnityEngine;
using EventHandleModel;
using CellInteraction;

using Tools;
using MiniJSON;
using NSDataCollection;
using ClientPlat;
using Common;

using UserInterface;

namespace HallInterface
{
    /// <summary>
    /// 个人中心模块
    /// </summary>
    public class UserInfoContent : GameContent
    {
       

        /// <summary>
        /// Set back to zero on the main thread when an SMS code request fails at transport level or
        /// is rejected by the server.
        /// </summary>
        private float requestedTime=0;

        /// <summary>
        /// Reads the shared user detail from the game controller on every access, so the reply
        /// handlers below write straight into that object and any view reading it sees the change.
        /// </summary>
        public UserInterface.UserInfo userInfo
        {
            get 
            {
                return gameController.UserContent.Detail;
            }
        }

        public UserInfoContent()
        {
            // Handlers are registered at construction, so replies are routed here as soon as the
            // content exists.
            this.Init();
        }

        private void Init()
        {
            // Each handler is keyed by the module main ID plus a sub ID, and the matching request
            // is sent with the same pair, so each request and its reply share one route.
            ModuleContent.AddProcess(UserInfoProtocalID.MDM_GP_USERINFO, UserInfoProtocalID.ASS_GP_MODIFY_USER_NAME, this.ReviseNameListen);
            ModuleContent.AddProcess(UserInfoProtocalID.MDM_GP_USERINFO, UserInfoProtocalID.ASS_GP_MODIFY_DOC, this.ReviseSignListen);
            ModuleContent.AddProcess(UserInfoProtocalID.MDM_GP_USERINFO, UserInfoProtocalID.ASS_GP_MODIFY_HEAD_IMG, this.ReviseUserLogoListen);
            ModuleContent.AddProcess(UserInfoProtocalID.MDM_GP_USERINFO, UserInfoProtocalID.ASS_GP_MODIFY_PHONE, this.BindPhoneNumberListen);
        }

      
        /// <summary>
        /// The base is disposed first, then the four reply routes added in Init are removed, so
        /// this module stops receiving user-info replies.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            ModuleContent.RemoveProcess(UserInfoProtocalID.MDM_GP_USERINFO, UserInfoProtocalID.ASS_GP_MODIFY_USER_NAME);
            ModuleContent.RemoveProcess(UserInfoProtocalID.MDM_GP_USERINFO, UserInfoProtocalID.ASS_GP_MODIFY_DOC);
            ModuleContent.RemoveProcess(UserInfoProtocalID.MDM_GP_USERINFO, UserInfoProtocalID.ASS_GP_MODIFY_HEAD_IMG);
            ModuleContent.RemoveProcess(UserInfoProtocalID.MDM_GP_USERINFO, UserInfoProtocalID.ASS_GP_MODIFY_PHONE);
        }
		

        /// <summary>
        /// Entering the module always yields the user page; the argument is not used.
        /// </summary>
        public override UIPageBase RequestEnter(object o)
        {
            return this.CreateUserView();
        }

        // 启动个人中心界面
        private UIPageBase CreateUserView()
        {
            // The page is cached on the controller: the first entry loads it from the UserInfoUI
            // prefab and registers it, and later entries reuse it and call Show, which reloads its
            // fields.
            UserView userView = gameController.GetPage<UserView>();
            if (userView == null)
            {
                userView = UIPageBase.Create<UserView>(@"UIPrefabs/UserInfoUI");
                gameController.AddPage<UserView>(userView);
            }
            else 
            {
                userView.Show();
            }
            return userView;
        }

        // 修改头像请求
        public void ReviseUserLogoRequest(int id)
        {
            // Sends the chosen avatar ID as a single four-byte int; the stored avatar changes only
            // when the reply handler receives success.
            MSG_GP_CS_ModifyLogoID package = new MSG_GP_CS_ModifyLogoID();
            package.iLogoID = id;
            ModuleContent.SendData(UserInfoProtocalID.MDM_GP_USERINFO, UserInfoProtocalID.ASS_GP_MODIFY_HEAD_IMG, package);
        }

        // 修改昵称请求
        public void ReviseUserNameRequest(string userName)
        {
            // The packet carries only the fixed 32-slot byte field, and the name is turned into
            // signed bytes by the net toolkit before copying.
            MSG_GP_CS_ModifyName package = new MSG_GP_CS_ModifyName();
            Tools.HNNetToolKit.Instance.memset<sbyte>(package.nickName);
            sbyte[] nickBytes = Tools.HNNetToolKit.Instance.StringToSbyteArray(userName);
            // An encoded name longer than the 32-slot field is cut to the field length.
            Array.Copy(nickBytes, package.nickName, Math.Min(nickBytes.Length, package.nickName.Length));
            ModuleContent.SendData(UserInfoProtocalID.MDM_GP_USERINFO, UserInfoProtocalID.ASS_GP_MODIFY_USER_NAME, package);
        }

        public void ReviseUserSignRequest(string sign)
        {
            // Same pattern as the nickname request, with a 50-slot field; the packet always
            // carries the full field, whatever the signature length.
            MSG_GP_CS_ModifySignText package = new MSG_GP_CS_ModifySignText();
            Tools.HNNetToolKit.Instance.memset<sbyte>(package.signTxt);
            sbyte[] signBytes = Tools.HNNetToolKit.Instance.StringToSbyteArray(sign);
            // An encoded signature longer than 50 is cut to the field length.
            Array.Copy(signBytes, package.signTxt, Math.Min(signBytes.Length, package.signTxt.Length));
            ModuleContent.SendData(UserInfoProtocalID.MDM_GP_USERINFO, UserInfoProtocalID.ASS_GP_MODIFY_DOC, package);
        }
        /// <summary>
        /// The type argument goes to dwCommanType, the code to dwTestCode, and the encoded number
        /// into the 15-slot mobile field. The reply comes back under the same sub ID to
        /// BindPhoneNumberListen.
        /// </summary>
        public void BindPhoneNumberRequest(uint type, uint code, string phoneNumber)
        {
            MSG_GP_CS_BindPhone package = new MSG_GP_CS_BindPhone();
            package.dwCommanType = type;
            package.dwTestCode = code;
            sbyte[] phoneNumBytes = Tools.HNNetToolKit.Instance.StringToSbyteArray(phoneNumber);
            Array.Copy(phoneNumBytes, package.szMobileNo, phoneNumBytes.Length);
            ModuleContent.SendData(UserInfoProtocalID.MDM_GP_USERINFO, UserInfoProtocalID.ASS_GP_MODIFY_PHONE, package);

        }
       
        // 获得验证码请求
        public void CheckCodeRequest(string phoneStr)
        {
            // The SMS code is not requested over the socket: the web config builds a URL from the
            // phone number and an HTTP GET is started, with PhoneCheckCodeListen as its completion
            // callback.
            string url = HNSingleton<WebConfig>.Instance.GetRegistCodeUrl(phoneStr);

            HNHttpDwon httpDwon = HNHttpDwon.DoGet(url, PhoneCheckCodeListen);
            httpDwon.StartDown();
        }
       
        #region 注册监听网络回包

        /// <summary>
        /// 修改昵称回包
        /// </summary>
        private void ReviseNameListen(IProtocol package)
        {
            // The handle code in the net header decides the outcome: 0 is success, and only three
            // error codes raise events. Any other code is dropped without an event.
            uint handleCode = (package as INetHead).HandleCode;
            byte[] _package = package.GetData();
            if (handleCode == 0)
            {
                MSG_GP_CS_ModifyName modifyNameData = new MSG_GP_CS_ModifyName();
                // If the payload length does not match the nickname layout, the reply is ignored
                // and no event is pushed, so a waiting view hears nothing.
                if (false == Tools.HNNetToolKit.Instance.AssertSize(_package.Length, modifyNameData.GetType()))
                {
                    return;
                }
                modifyNameData = (MSG_GP_CS_ModifyName)Tools.HNNetToolKit.Instance.BytesToStruct(_package, modifyNameData.GetType());
                // The stored name is the text echoed in the reply, not the text that was sent.
                userInfo.NickName = Tools.HNNetToolKit.Instance.SbyteArrayToString(modifyNameData.nickName);

                // After a successful change this flag is set true, and UserView reads true as no
                // further edits: it disables the rename button and shows the warning text.
                userInfo.CanEditNickName = true;

                UserInfoReviseNameResult result = new UserInfoReviseNameResult(modifyNameData);
                ModuleContent.PushEvent(result);
                // The data collector is told the new name after the event has been pushed.
                DataCollector.Instance.OnUpdateNickName(userInfo.NickName);
            }
            else if (handleCode == UserInfoProtocalID.ERR_USER_MODIFY_NAME)
            {
                // 修改昵称错误回包
                UserInfoReviseNameErrorResult result = new UserInfoReviseNameErrorResult();
                ModuleContent.PushEvent(result);
            }
            else if (handleCode == UserInfoProtocalID.ERR_GP_bad_char)
            {
                //坏字符
                UserInfoBadCharResult result = new UserInfoBadCharResult();
                ModuleContent.PushEvent(result);
            }
            else if (handleCode == UserInfoProtocalID.ERR_GP_User_Name_Repeat)
            {
                //昵称重复 error_name_repeat 
                UserInfoReviseNameRepeatResult result = new UserInfoReviseNameRepeatResult();

                ModuleContent.PushEvent(result);
            }
        }

        /// <summary>
        /// 个人签名回包
        /// </summary>
        private void ReviseSignListen(IProtocol package)
        {

            // Only success is handled for signatures. Any non-zero handle code produces no event
            // and leaves Sign unchanged.
            uint handleCode = (package as INetHead).HandleCode;
            byte[] _package = package.GetData();
            if (handleCode == 0)
            {
                MSG_GP_CS_ModifySignText modifySignData = new MSG_GP_CS_ModifySignText();
                if (false == Tools.HNNetToolKit.Instance.AssertSize(_package.Length, modifySignData.GetType()))
                {
                    return;
                }
                modifySignData = (MSG_GP_CS_ModifySignText)Tools.HNNetToolKit.Instance.BytesToStruct(_package, modifySignData.GetType());
                // Sign is updated here before the event goes out, so listeners already see the new
                // value in the shared user detail.
                userInfo.Sign = Tools.HNNetToolKit.Instance.SbyteArrayToString(modifySignData.signTxt);
                UserInfoReviseSignResult result = new UserInfoReviseSignResult(modifySignData);
                ModuleContent.PushEvent(result);
            }
        }

        /// <summary>
        /// 修改头像回包
        /// </summary>
        private void ReviseUserLogoListen(IProtocol package)
        {

            // Only success is handled; a non-zero code leaves the stored avatar as it was.
            uint handleCode = (package as INetHead).HandleCode;
            byte[] _package = package.GetData();
            if (handleCode == 0)
            {
                MSG_GP_CS_ModifyLogoID modifyUserLogoData = new MSG_GP_CS_ModifyLogoID();
                if (false == Tools.HNNetToolKit.Instance.AssertSize(_package.Length, modifyUserLogoData.GetType()))
                {
                    return;
                }
                modifyUserLogoData = (MSG_GP_CS_ModifyLogoID)Tools.HNNetToolKit.Instance.BytesToStruct(_package, modifyUserLogoData.GetType());
                // The int avatar ID is cast to the uint LogoID: 7 stays 7, while -1 would wrap to
                // 4294967295.
                userInfo.LogoID =(uint) modifyUserLogoData.iLogoID;
                UserInfoReviseLogoResult result = new UserInfoReviseLogoResult(modifyUserLogoData);
                ModuleContent.PushEvent(result);
            }
        }

        /// <summary>
        /// 绑定手机回包
        /// </summary>
        private void BindPhoneNumberListen(IProtocol package)
        {
            // Success marks the phone as bound and stores the echoed number. Codes 129 and 109
            // each raise their own error event, and other codes are dropped.
            uint handleCode = (package as INetHead).HandleCode;
            byte[] _package=package.GetData();
            if (handleCode == 0)
            {
                MSG_GP_CS_BindPhone bindPhone = new MSG_GP_CS_BindPhone();
                if (false == Tools.HNNetToolKit.Instance.AssertSize(_package.Length, bindPhone.GetType()))
                {
                    return;
                }
                bindPhone = (MSG_GP_CS_BindPhone)Tools.HNNetToolKit.Instance.BytesToStruct(_package, bindPhone.GetType());
                userInfo.IsPhoneBind = true;
                // The number comes from the reply's 15-slot field, and UserView shows it only if
                // it decodes to 11 or more characters.
                userInfo.PhoneNum = Tools.HNNetToolKit.Instance.SbyteArrayToString(bindPhone.szMobileNo);
                UserInfoBindPhoneResult result = new UserInfoBindPhoneResult(bindPhone);
                ModuleContent.PushEvent(result);
            }
            else if (handleCode == UserInfoProtocalID.ERROR_PHONE_USE)
            {
                //USER INFO ERROR--> 电话号码已绑定  ERROR_PHONE_USE
                UserInfoBindPhoneErrorResult result = new UserInfoBindPhoneErrorResult();
                ModuleContent.PushEvent(result);
            }
            else if (handleCode == UserInfoProtocalID.ERROR_PHONE_TEST_CODE_ERROR)
            {
                //错误的验证码  ERROR_PHONE_TEST_CODE_ERROR
                UserInfoErrorTestCodeResult result = new UserInfoErrorTestCodeResult();
                ModuleContent.PushEvent(result);
            }
        }
      
        //验证码返回信息处理
        public void PhoneCheckCodeListen(HNHttpDwon down)
        {
            // On a transport error the tip view is hidden and the cooldown is cleared so the user can retry.
            if (down.HaveError)
            {
                // Unity objects must be touched on the main thread, so every UI change made from
                // this HTTP callback is dispatched through Loom.
                Loom.DispatchToMainThread(() =>
                {
                    TextTipView.Instance.Hide();
                    this.requestedTime = 0;
                });
                return;
            }

            // The tip view is hidden before parsing, so it goes away whether the reply succeeds,
            // is rejected or cannot be parsed.
            Loom.DispatchToMainThread(TextTipView.Instance.Hide);
            try
            {
                string jsonmsg = down.GetResponseText();

                // The body must be a JSON object with rs and msg keys. A non-object body or a
                // missing key throws, and the catch below only logs it, leaving no pop message and
                // requestedTime untouched.
                Dictionary<string, object> dic = HNJson.Deserialize(jsonmsg) as Dictionary<string, object>;

                object rs = dic["rs"];

                object ms = dic["msg"];
                // rs is compared as text, so a numeric 0 and the string "0" both count as success;
                // any other value shows the server's msg text for one second.
                if (rs.ToString() == "0")   // rs =0 表示成功。
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage("短信发送成功", 1.0f);
                    });
                }
                else                    // rs=1 表示失败。
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage(ms.ToString(), 1.0f);
                        // Zeroing requestedTime on rejection matches the transport-error path
                        // above.
                        this.requestedTime = 0;
                    });
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so a malformed reply shows nothing to the user.
                HNLogger.Log(ex.Message + "/n/n" + ex.StackTrace, null);
            }
        }



        #endregion


    }
    #region 用户模块下发的事件模型
    /////////////////////////////用户模块下发的事件模型 /////////////////////////////

    /// <summary>
    /// 修改昵称返回数据
    /// </summary>
    public class UserInfoReviseNameResult : IDestroy, IEvent
    {
        /// <summary>
        /// The decoded reply payload; listeners can read the confirmed nickname bytes from it.
        /// </summary>
        public MSG_GP_CS_ModifyName data;



        public UserInfoReviseNameResult(MSG_GP_CS_ModifyName _data)
        {
            data = _data;
        }

        // 事件类型
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.UserInfo_ReviseName_Event;
            }
        }

        /// <summary>
        /// Returns text naming the event ID, for example EventType:UserInfo_ReviseName_Event.
        /// </summary>
        public virtual string ToSring()
        {
            string rest = string.Format("EventType:{0}", HallEvent.HNHallEventID.UserInfo_ReviseName_Event.ToString());
            return rest;
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 修改昵称错误返回数据
    /// </summary>
    public class UserInfoReviseNameErrorResult : IDestroy, IEvent
    {

        /// <summary>
        /// Carries no data; the event ID alone tells listeners the server refused the name change
        /// with code 128.
        /// </summary>
        public UserInfoReviseNameErrorResult()
        {

        }

        // 事件类型
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.UserInfo_Errot_ModifyName_Event;
            }
        }

        public virtual string ToSring()
        {
            string rest = string.Format("EventType:{0}", HallEvent.HNHallEventID.UserInfo_Errot_ModifyName_Event.ToString());
            return rest;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 修改签名返回数据
    /// </summary>
    public class UserInfoReviseSignResult : IDestroy, IEvent
    {
        /// <summary>
        /// UserView reads signTxt from this payload to reset its cached signature.
        /// </summary>
        public MSG_GP_CS_ModifySignText data;

        public UserInfoReviseSignResult(MSG_GP_CS_ModifySignText _data)
        {
            data = _data;
        }

        // 事件类型
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.UserInfo_ReviseSign_Event;
            }
        }

        public virtual string ToSring()
        {
            string rest = string.Format("EventType:{0}", HallEvent.HNHallEventID.UserInfo_ReviseSign_Event.ToString());
            return rest;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 修改头像返回数据
    /// </summary>
    public class UserInfoReviseLogoResult : IDestroy, IEvent
    {
        /// <summary>
        /// Holds the echoed avatar ID from a successful reply.
        /// </summary>
        public MSG_GP_CS_ModifyLogoID data;

        public UserInfoReviseLogoResult(MSG_GP_CS_ModifyLogoID _data)
        {
            data = _data;
        }

        // 事件类型
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.UserInfo_ReviseLogo_Event;
            }
        }

        public virtual string ToSring()
        {
            string rest = string.Format("EventType:{0}", HallEvent.HNHallEventID.UserInfo_ReviseLogo_Event.ToString());
            return rest;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 绑定手机返回数据
    /// </summary>
    public class UserInfoBindPhoneResult : IDestroy, IEvent
    {
        /// <summary>
        /// Holds the echoed packet, including the bound mobile number bytes.
        /// </summary>
        public MSG_GP_CS_BindPhone data;

        public UserInfoBindPhoneResult(MSG_GP_CS_BindPhone _data)
        {
            data = _data;
        }

        // 事件类型
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.UserInfo_BindPhoneNumber_Event;
            }
        }

        public virtual string ToSring()
        {
            string rest = string.Format("EventType:{0}", HallEvent.HNHallEventID.UserInfo_BindPhoneNumber_Event.ToString());
            return rest;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 发送验证码返回的数据
    /// </summary>
    public class UserInfoSendCheckCodeResult : IDestroy, IEvent
    {
        public bool IsCanSend;

        public int time;
        public UserInfoSendCheckCodeResult()
        {
        }

        // 事件类型
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.UserInfo_SendCheckCod_Event;
            }
        }

        public virtual string ToSring()
        {
            string rest = string.Format("EventType:{0}", HallEvent.HNHallEventID.UserInfo_SendCheckCod_Event.ToString());
            return rest;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 绑定手机错误返回数据
    /// </summary>
    public class UserInfoBindPhoneErrorResult : IDestroy, IEvent
    {
        /// <summary>
        /// BindPhoneNumberListen pushes this for code 129 and leaves ErrorMsg null.
        /// </summary>
        public string ErrorMsg;
        public UserInfoBindPhoneErrorResult()
        {
        }

        // 事件类型
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.UserInfo_Error_PhoneNumberBinded_Event;
            }
        }

        public virtual string ToSring()
        {
            string rest = string.Format("EventType:{0}", HallEvent.HNHallEventID.UserInfo_Error_PhoneNumberBinded_Event.ToString());
            return rest;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 更新用户头像返回图片
    /// </summary>
    public class UpdateUserHeadIconResult : IDestroy, IEvent
    {
        /// <summary>
        /// Sprite handed to listeners of the head-update event.
        /// </summary>
        public Sprite HeadIcon;
  
        public UpdateUserHeadIconResult()
        {
        }

        // 事件类型
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.UserInfo_UpdateUserHead_Event;
            }
        }

        public virtual string ToSring()
        {
            string rest = string.Format("EventType:{0}", HallEvent.HNHallEventID.UserInfo_UpdateUserHead_Event.ToString());
            return rest;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 坏字符返回数据
    /// </summary>
    public class UserInfoBadCharResult : IDestroy, IEvent
    {

        /// <summary>
        /// Pushed for code 136 with no payload.
        /// </summary>
        public UserInfoBadCharResult()
        {

        }

        // 事件类型
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.UserInfo_Error_BadChar_Event;
            }
        }

        public virtual string ToSring()
        {
            string rest = string.Format("EventType:{0}", HallEvent.HNHallEventID.UserInfo_Error_BadChar_Event.ToString());
            return rest;
        }

        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 错误的验证码返回数据
    /// </summary>
    public class UserInfoErrorTestCodeResult : IDestroy, IEvent
    {

        /// <summary>
        /// Pushed for code 109 in reply to a bind request.
        /// </summary>
        public UserInfoErrorTestCodeResult()
        {

        }

        // 事件类型
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.UserInfo_Error_TestCode_Event;
            }
        }

        public virtual string ToSring()
        {
            string rest = string.Format("EventType:{0}", HallEvent.HNHallEventID.UserInfo_Error_TestCode_Event.ToString());
            return rest;
        }

        public void DestroySelf()
        {
        }
    }




    /// <summary>
    /// 修改昵称广播数据
    /// </summary>
    public class UserInfoReviseNameBroadcastResult : IDestroy, IEvent
    {
        

        public UserInfoReviseNameBroadcastResult()
        {
           
        }

        // 事件类型
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.UserInfo_ReviseNmaeBroadcast_Event;
            }
        }

        public virtual string ToSring()
        {
            string rest = string.Format("EventType:{0}", HallEvent.HNHallEventID.UserInfo_ReviseNmaeBroadcast_Event.ToString());
            return rest;
        }

        public void DestroySelf()
        {
        }
    }

    #region

    /// <summary>
    /// 修改昵称重复返回数据
    /// </summary>
    public class UserInfoReviseNameRepeatResult : IDestroy, IEvent
    {

        /// <summary>
        /// Pushed for code 137, the nickname-repeat error.
        /// </summary>
        public UserInfoReviseNameRepeatResult()
        {

        }

        // 事件类型
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.UserInfo_ReviseNameRepeat_Event;
            }
        }

        public virtual string ToSring()
        {
            string rest = string.Format("EventType:{0}", HallEvent.HNHallEventID.UserInfo_ReviseNameRepeat_Event.ToString());
            return rest;
        }

        public void DestroySelf()
        {
        }
    }

    #endregion


    #endregion


    #region 用户模块用到的数据模型
    ////////////////////////////用户模块用到的数据模型/////////////////////////////

    /// <summary>
    /// 修改昵称
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_CS_ModifyName
    {
        /// <summary>
        /// With Pack = 1 and a 32-element ByValArray, the marshalled nickname packet is exactly 32
        /// bytes, and the reply length is checked against this layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public sbyte[] nickName = new sbyte[32];
    }

    /// <summary>
    /// 绑定手机
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_CS_BindPhone
    {
        // 操作码及请求验证码配套使用
        public uint dwCommanType;

        /// <summary>
        /// Pack = 1 leaves no padding, so the packet is 4 + 15 + 4 = 23 bytes, with the number
        /// between the two uints; field order is the wire order.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public sbyte[] szMobileNo = new sbyte[15];

        // 0获取验证码，1绑定
        public uint dwTestCode;
    }

    /// <summary>
    /// 签名个性
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_CS_ModifySignText
    {
        /// <summary>
        /// The 50-element array makes the signature packet 50 bytes long.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public sbyte[] signTxt = new sbyte[50];
    }

    /// <summary>
    /// 修改头像
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_CS_ModifyLogoID
    {
        // 头像ID
        public int iLogoID;
    }

    #endregion

    #region 协议ID定义
    /// <summary>
    /// Main and sub IDs pair up to route messages: each request goes out with MDM_GP_USERINFO and a
    /// sub ID, and the reply is matched on the same pair. The error numbers arrive as handle codes
    /// in the reply header.
    /// </summary>
    public class UserInfoProtocalID
    {
        #region 模块ID
        // 用户信息模块
        public const uint MDM_GP_USERINFO = 159;
        #endregion



        #region 消息子ID
        // 修改昵称
        public const uint ASS_GP_MODIFY_USER_NAME = 1;

        // 修改绑定手机
        public const uint ASS_GP_MODIFY_PHONE = 2;

        // 修改签名
        public const uint ASS_GP_MODIFY_DOC = 3;

        // 修改用户头像
        public const uint ASS_GP_MODIFY_HEAD_IMG = 4;

        public const uint ASS_GP_MODIFY_UPDATE = 5;

        public const uint ASS_GP_EXTHEAD_UPDATE = 6;

        #endregion

        #region 错误号

        // 坏字符
        public const uint ERR_GP_bad_char = 136;
        public const uint ERROR_PHONE_TEST_CODE_ERROR = 109;  //错误的验证码
        public const uint ERROR_PHONE_USE = 129;		//手机被使用过

        // 修改昵称错误
        public const uint ERR_USER_MODIFY_NAME = 128;

        // 昵称重复
        public const uint ERR_GP_User_Name_Repeat = 137;
        #endregion
    }

    #endregion
}
