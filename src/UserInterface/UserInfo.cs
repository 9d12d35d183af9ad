/*
 * Holds the local player's profile and table position. The login reply fills it, later sync
 * messages update it, and Reset clears it. SetLoginResult writes the backing fields directly and
 * then notifies the data collector once. SyncUserData goes through the Money, Diamond and VipValue
 * setters, so Money and Diamond raise hall events only when their value actually changes. Extra
 * avatar IDs arrive separately through ReadExtHeadProtocol, and the static helpers resolve avatar
 * sprites and VIP permission bits without needing an instance.
 */
using System;
using UnityEngine;
using RoomInterface;
using Tools;
using EventHandleModel;

namespace UserInterface
{
    public class UserInfo
    {
        //自定义函数返回角色头像
        public static Sprite UserLogoIconByLogoId(int logoID)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprites/Logo/Logo" + logoID);
            if (null == sprite)
            {
                sprite = IconIDConfig.GetSpriteById(logoID + 20000);
            }

            return sprite;
        }

        /// <summary>
        /// 设置登录后本地的数据
        /// </summary>
        public void SetLoginResult(MSG_GP_SC_LogonData loginData)
        {
            error = loginData.error;
            dwUserID = loginData.dwUserID;
            szName = HNNetToolKit.Instance.SbyteArrayToString(loginData.szName);
            szMD5Pass = HNNetToolKit.Instance.SbyteArrayToString(loginData.szMD5Pass);
            bLogoID = loginData.bLogoID;
            // The wire flag is inverted: a received 0 makes IsBoy true, and any other value makes
            // it false.
            bBoy = loginData.bBoy == 0;
            nickName = HNNetToolKit.Instance.SbyteArrayToString(loginData.nickName);
            i64Money = loginData.i64Money;
            i64Bank = loginData.i64Bank;
            // The cash field from the login reply uses the same storage that the Diamond property
            // reads and writes.
            i64RMB = loginData.i64RMB;
            iIsNickName = loginData.iIsNickName;
            szSignDescr = HNNetToolKit.Instance.SbyteArrayToString(loginData.szSignDescr);
            szSessionCode = HNNetToolKit.Instance.SbyteArrayToString(loginData.szSessionCode);
            phoneNum = HNNetToolKit.Instance.SbyteArrayToString(loginData.szPhone);
            iIsPhoneBind = loginData.isBindPhone;
            // These values are assigned to fields rather than through the Money and Diamond
            // setters, so no MoneyChangeEvent or DiamondChangeEvent fires during login. The data
            // collector is told once, after every field is in place.
            this.VipValue = loginData.iMemberValue;
            NSDataCollection.DataCollector.Instance.OnUserDataUpdate(this);
        }

        /// <summary>
        /// A null message is ignored. Each value passes through its property setter, so Money and
        /// Diamond raise their change events only if the synced value differs from the stored one.
        /// </summary>
        public void SyncUserData(MSG_GP_S_UserSyncData msg)
        {
            if (msg != null)
            {
                Money = msg.gold;
                Diamond = msg.diamond;
                VipValue = msg.vipValue;
            }
        }

        /// <summary>
        /// 读取外挂头像协议
        /// </summary>
        public void ReadExtHeadProtocol(ref byte[] data)
        {
            CustomProtocolReader reader = new CustomProtocolReader();
            reader.ResponseData = data;
            ExtLogos = null;
            try
            {
                int count = reader.ReadInt32();
                if (count != 0)
                {
                    ExtLogos = new int[count];
                    for (int num = 0; num < count; num++)
                    {
                        ExtLogos[num] = reader.ReadInt32();
                        
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                ExtLogos = null;
            }
        }

        /// <summary>
        /// 清除本地数据
        /// </summary>
        public void Reset()
        {
            error = 0;
            dwUserID = 0;
            szName = string.Empty;
            szMD5Pass = string.Empty;
            bLogoID = 0;
            bBoy = false;
            nickName = "0";
            i64Money = 0;
            i64Bank = 0;
            i64RMB = 0;
            iIsNickName = 0;
            szSignDescr = string.Empty;
            szSessionCode = string.Empty;
            phoneNum = string.Empty;
            iIsPhoneBind = 0;
            bKicked = false;
        }

        public int LoginType
        {
            get { return iLoginType; }
        }
        public bool Kick
        {
            get { return bKicked; }
            set { bKicked = value; }
        }

        /// <summary>
        /// Two permissions are granted regardless of vipvalue. For any other permission every bit
        /// of pre must be set in vipvalue. If pre were 6 and vipvalue 4, then 4 &amp; 6 is 4, not
        /// 6, so the result is false.
        /// </summary>
        public static bool hasPremission(int vipvalue,VipPermission pre)
        {
            // 这两个永久有权限
            if (pre == VipPermission.kEnableLockFish)
            {
                return true;
            }
            if (pre == VipPermission.kEnableAuto)
            {
                return true;
            }
            
            return ((vipvalue & (int) pre) == (int) pre);
        }
        /// <summary>
        /// 玩家坐在第几张桌子
        /// </summary>
        public byte DeskNo
        {
            get { return bDeskNo; }
            set { bDeskNo = value; }
        }

        /// <summary>
        /// 逻辑上的座位
        /// </summary>
        public byte LogicSeat
        {
            get { return bSeatNo; }
            set { bSeatNo = value; }
        }

        /// <summary>
        /// 玩家当前所处的状态
        /// </summary>
        public UserState State
        {
            // The state is stored as a single byte, so the enum round-trips through a byte cast in
            // both directions.
            get { return (UserState)bState; }
            set { bState = (byte)value; }
        }
        #region Variable fields
        /// <summary>
        /// Result code copied from the login reply.
        /// </summary>
        private int error;
        /// <summary>
        /// 玩家ID
        /// </summary>
        private int dwUserID;
        /// <summary>
        /// 用户账户名
        /// </summary>
        private string szName;
        /// <summary>
        /// 用户pass加密码
        /// </summary>
        private string szMD5Pass;
        /// <summary>
        /// Avatar ID; the static UserLogoIconByLogoId turns such an ID into a sprite.
        /// </summary>
        private uint bLogoID;
        /// <summary>
        /// True when the login reply's gender flag was 0.
        /// </summary>
        private bool bBoy;
        /// <summary>
        /// 玩家的昵称
        /// </summary>
        private string nickName;
        /// <summary>
        /// 游戏币
        /// </summary>
        private long i64Money;
        /// <summary>
        /// 保险柜
        /// </summary>
        private long i64Bank;
        /// <summary>
        /// 现金
        /// </summary>
        private long i64RMB;
        /// <summary>
        /// 玩家是否可以修改昵称
        /// </summary>
        private int iIsNickName;

        /// <summary>
        /// 个性签名
        /// </summary>
        private string szSignDescr;
        /// <summary>
        /// Session string taken from the login reply and exposed through SessionCode.
        /// </summary>
        private string szSessionCode;
        /// <summary>
        /// 手机号
        /// </summary>
        private string phoneNum;
        /// <summary>
        /// 玩家是否绑定手机号
        /// </summary>
        private int iIsPhoneBind;
        /// <summary>
        /// vip 值
        /// </summary>
        private int vipValue;

        /// <summary>
        /// 外挂头像
        /// </summary>
        public int[] ExtLogos;


        /// <summary>
        /// Desk, seat and state are written only through DeskNo, LogicSeat and State, never by the
        /// login or sync paths.
        /// </summary>
        private byte bDeskNo;
        private byte bSeatNo;
        private byte bState;

        private bool bKicked; //用于游戏中的被踢 停留在这个房间
        private int iLoginType; //用于断线重连判定
        #endregion

        #region Interface fields
        public int Error
        {
            set { this.error = value; }
            get { return this.error; }
        }
        /// <summary>
        /// 玩家ID
        /// </summary>
        public int UserID
        {
            set { this.dwUserID = value; }
            get { return this.dwUserID; }
        }
        /// <summary>
        /// 用户账户名
        /// </summary>
        public string Account
        {
            set { this.szName = value; }
            get { return this.szName; }
        }
        /// <summary>
        /// 用户pass加密码
        /// </summary>
        public string MD5Pass
        {
            set { this.szMD5Pass = value; }
            get { return this.szMD5Pass; }
        }
        public uint LogoID
        {
            set { this.bLogoID = value; }
            get { return this.bLogoID; }
        }
        /// <summary>
        /// 该玩家的性别，是否是男的。
        /// </summary>
        public bool IsBoy
        {
            set { this.bBoy = value; }
            get { return this.bBoy; }
        }
        /// <summary>
        /// 玩家的昵称
        /// </summary>
        public string NickName
        {
            get { return this.nickName; }
            set { this.nickName = value; }
        }
        /// <summary>
        /// 该玩家的游戏币
        /// </summary>
        public long Money
        {
            set
            {
                // Setting an unchanged value returns before the event fires, so MoneyChangeEvent
                // listeners hear only real changes.
                if (this.i64Money == value)
                {
                    this.i64Money = value;
                    return;
                }
                this.i64Money = value;
                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new HallEvent.MoneyChangeEvent());
            }
            get { return this.i64Money; }
        }
        /// <summary>
        /// 该玩家保险柜中的游戏币
        /// </summary>
        public long BankMoney
        {
            set { this.i64Bank = value; }
            get { return this.i64Bank; }
        }
        /// <summary>
        /// 该玩家的金额
        /// </summary>
        public long Diamond
        {
            set 
            {
                // Same rule as Money: DiamondChangeEvent fires only when the stored value actually
                // changes.
                if(this.i64RMB == value)
                {
                    this.i64RMB = value;
                    return;
                }
                this.i64RMB = value;
                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new HallEvent.DiamondChangeEvent());
            }
            get { return this.i64RMB; }
        }
        /// <summary>
        /// 玩家是否可以修改昵称
        /// </summary>
        public bool CanEditNickName
        {
            set
            {
                if (value) iIsNickName = 1;
                else iIsNickName = 0;
            }
            // Any nonzero stored value reads as true. The setter stores only 1 or 0, but
            // SetLoginResult copies the raw server value into this field.
            get { return iIsNickName == 0 ? false : true; }
        }

        /// <summary>
        /// 个性签名
        /// </summary>
        public string Sign
        {
            set { this.szSignDescr = value; }
            get { return this.szSignDescr; }
        }
        public string SessionCode
        {
            set { this.szSessionCode = value; }
            get { return this.szSessionCode; }
        }
        /// <summary>
        /// 手机号
        /// </summary>
        public string PhoneNum
        {
            set { this.phoneNum = value; }
            get { return this.phoneNum; }
        }
        /// <summary>
        /// 玩家是否绑定手机号
        /// </summary>
        public bool IsPhoneBind
        {
            set
            {
                if (value) iIsPhoneBind = 1;
                else iIsPhoneBind = 0;
            }
            // Any nonzero stored value reads as true. SetLoginResult copies the server's flag
            // unchanged, while this setter normalizes to 1 or 0.
            get { return iIsPhoneBind == 0 ? false : true; }
        }

        public int VipValue
        {
            set
            {
                // Unlike Money and Diamond, a change here raises no event, so code that depends on
                // the VIP value has to read it again after a login or sync.
                if (this.vipValue != value)
                {
                    this.vipValue = value;
                }
            }
            get { return this.vipValue; }
        }
        #endregion
    }
}
