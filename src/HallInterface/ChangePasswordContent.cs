/*
 * Handles the network side of changing the login password. It registers a handler for the
 * change-password reply and sends the request with both passwords passed through
 * HNEnctryptTools.MD5Encrypt. It turns the reply into a ChangePasswordResultEvent on the
 * EventCenter, which ChangePassordView picks up. On success it also stores the returned password
 * string in the current user's details. RequestEnter returns the page, reusing one already
 * registered with the game controller.
 */
using UnityEngine;
using System;
using Common;
using UserInterface;
using Tools;
using EventHandleModel;
using CellInteraction;
using ClientPlat;



namespace HallInterface
{
    public class ChangePasswordContent : GameContent
    {

        /// <summary>
        /// 构造
        /// </summary>
        public ChangePasswordContent() : base()
        {
            // The reply handler is registered when the content is built and stays active until
            // Dispose removes it.
            Init();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            ModuleContent.AddProcess((uint)MsgGPR.Login_Mode_Netext, (uint)MsgGPR_Sub.Sub_GP_Change_Login_Password, ChangePassword);
           

        }
        public override void Dispose()
        {
            base.Dispose();
            ModuleContent.RemoveProcess((uint)MsgGPR.Login_Mode_Netext, (uint)MsgGPR_Sub.Sub_GP_Change_Login_Password);
        }
        //修改密码返回
        private void ChangePassword(IProtocol package)
        {
            // HandleCode 0 is the success path; every other code is reported as a wrong original
            // password.
            uint HandleCode = package.HandleCode;
            byte[] data = package.GetData();
            switch (HandleCode)
            {
                case 0:
                    MSG_GP_SC_Change_Login_Password resetPasswordPacket = new MSG_GP_SC_Change_Login_Password();
                    // A payload of the wrong size returns without raising any result event.
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, resetPasswordPacket.GetType()))
                    {
                        return;
                    }
                    resetPasswordPacket = (MSG_GP_SC_Change_Login_Password)HNNetToolKit.Instance.BytesToStruct(data, resetPasswordPacket.GetType());
                    // The string returned by the server replaces MD5Pass on the UserInfo held by
                    // UserContent, so the cached login data matches the new password.
                    userInfo.MD5Pass = HNNetToolKit.Instance.SbyteArrayToString(resetPasswordPacket.szNewMD5Pass);
                    changePasswordResult(true, "修改密码成功");

                    break;
                default:
                    //原密码输入错误
                    changePasswordResult(false, "原始密码输入不正确");
                    break;
            }
        }

        /// <summary>
        /// 修改密码结果
        /// </summary>
        /// <param name="isSucceed"></param>
        /// <param name="tips"></param>
        private void changePasswordResult(bool isSucceed, string tips)
        {
            HallEvent.ChangePasswordResultEvent evt = new HallEvent.ChangePasswordResultEvent();
            // Result and Tip are what ChangePassordView reads to choose and fill its message box.
            evt.Result = isSucceed;
            evt.Tip = tips;
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
        }
        public override UIPageBase RequestEnter(object o)
        {
            return GetChangePasswordView();
        }
        /// <summary>
        /// 获取密码界面
        /// </summary>
        /// <returns></returns>
        private UIPageBase GetChangePasswordView()
        {
            // An existing page is just shown again; otherwise one is created from the prefab and
            // registered, so later calls reuse it.
            ChangePassordView viewInstance = gameController.GetPage<ChangePassordView>();
            if (viewInstance == null)
            {
                viewInstance = UIPageBase.Create<ChangePassordView>("UIPrefabs/ChangePasswordUI");
                gameController.AddPage<ChangePassordView>(viewInstance);
            }
            else
            {
                viewInstance.Show();
            }
            return viewInstance;
        }
         #region 属性setter/getter
        

        public UserInfo userInfo
        {
            // Read on each access, so it reflects the current Detail of UserContent.
            get { return gameController.GetContent<UserContent>().Detail; }
        }

        public void submitChangeData(string oldPassword, string newPassword)
        {
            // Both passwords go through MD5Encrypt and are converted to sbyte arrays, which are
            // copied into the packet's fixed-size arrays before sending.
            string adlter = HNEnctryptTools.MD5Encrypt(oldPassword);
            string ApalterMd5 = HNEnctryptTools.MD5Encrypt(newPassword);
            MSG_GP_CS_Change_Login_Password _Packet = new MSG_GP_CS_Change_Login_Password();
            sbyte[] sAdlter = HNNetToolKit.Instance.StringToSbyteArray(adlter);
            Array.Copy(sAdlter, _Packet.szOldMD5Pass, sAdlter.Length);
            sbyte[] sNewPassword = HNNetToolKit.Instance.StringToSbyteArray(ApalterMd5);
            Array.Copy(sNewPassword, _Packet.szNewMD5Pass, sAdlter.Length);
            ModuleContent.SendData((uint)MsgGPR.Login_Mode_Netext, (uint)MsgGPR_Sub.Sub_GP_Change_Login_Password, _Packet);
            
        }

        #endregion


    }

}
