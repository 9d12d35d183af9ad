/*
 * Registers two platform-socket handlers when constructed and removes them in DestroySelf, so each
 * instance should be disposed through DestroySelf. Agent requests are sent as MSG_GP_SC_Agent
 * packets, and the server's handle code in the reply is turned into an HNAgencyRightfulEvent.
 * Registration outcomes are published as HNRegisterHallNoticeEvent through OnRegisterMessage. Both
 * events go out on the EventCenter singleton.
 */
using UnityEngine;
using DG.Tweening;
using Common;
using EventHandleModel;
using UnityEngine.UI;
using Tools;
using System;
using HallEvent;


namespace ClientPlat
{
    public class RegisterLogic
    {
        /// <summary>
        /// The handlers are hooked up at construction, so replies can be handled as soon as any
        /// request below is sent.
        /// </summary>
        public RegisterLogic()
        {
            ReadyToRegister();
        }

        /// <summary>
        /// The delegates passed to AddProcess point at this instance, so they stay with the socket
        /// until this is called.
        /// </summary>
        public void DestroySelf()
        {
            RemoveRegisterLister();
        }

        private void ReadyToRegister()
        {
            PlatFormSocket.Instance.AddProcess(99, new PrecessPackage(this.RegisterListen));
            // Check and bind requests both go out on ids 138/1, so this one handler receives the
            // replies to both.
            PlatFormSocket.Instance.AddProcess(138, 1, new PrecessPackage(this.AgencyRightfulListen));
        }

        private void RemoveRegisterLister()
        {
            // This lets DestroySelf run even when the socket singleton instance is no longer
            // available.
            if (PlatFormSocket.Instance != null)
            {
                PlatFormSocket.Instance.RemoveProcess(99);
                // These ids must match the ones in ReadyToRegister, or the handlers stay
                // registered.
                PlatFormSocket.Instance.RemoveProcess(138, 1);
            }
        }

        public void AccountRegister(string name, string md5psd, bool isFastRegister = false)
        {
        }

        private void RegisterListen(IProtocol package)
        {
        }

        /// <summary>
        /// 注册状态通知
        /// </summary>
        private void OnRegisterMessage(bool isSuccess ,string username ,string psd,string tip)
        {
            HNRegisterHallNoticeEvent registerEvent = new HNRegisterHallNoticeEvent();
            registerEvent.IsSuccess = isSuccess;
            registerEvent.UserName = username;
            registerEvent.PassWord = psd;
            registerEvent.tip = tip;
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(registerEvent);
        }

        public void RequestMakeSureAgency(string agency)
        {
            HNLogger.Log("查询代理商是否合法:"+agency, nameof(RegisterLogic),nameof(RequestMakeSureAgency));

            // init runs before the copies below write into the szAgentName and UserName arrays.
            var data = new MSG_GP_SC_Agent();
            data.init();
            // Operation type 1 asks for a validity check, and RequestBindAgency sends type 2 on
            // the same ids.
            data.iOperaType =1;
            sbyte[] dstArray = HNNetToolKit.Instance.StringToSbyteArray(agency);
            // Only dstArray.Length elements are written, so the rest of szAgentName keeps whatever
            // init left there.
            Array.Copy(dstArray, data.szAgentName, dstArray.Length);
            PlatFormSocket.Instance.SendData(138, 1, data);
        }

        public void RequestBindAgency(string UserName,string agency)
        {
            string tip = $"请求绑定代理商,UserName:{UserName},agency:{agency}";
            HNLogger.Log(tip, nameof(RegisterLogic), nameof(RequestBindAgency));

            var data = new MSG_GP_SC_Agent();
            data.init();
            data.iOperaType = 2;

            sbyte[] dstName = HNNetToolKit.Instance.StringToSbyteArray(UserName);
            Array.Copy(dstName, data.UserName, dstName.Length);

            sbyte[] dstArray = HNNetToolKit.Instance.StringToSbyteArray(agency);
            Array.Copy(dstArray, data.szAgentName, dstArray.Length);
            PlatFormSocket.Instance.SendData(138, 1, data);

        }

        private void AgencyRightfulListen(IProtocol package)
        {
            HNAgencyRightfulEvent evt = new HNAgencyRightfulEvent();
            // A handle code outside these four cases does not set Result or Tip, but the event is
            // still triggered.
            switch (((INetHead)package).HandleCode)
            {
                case HallCode.REV_ASS_AGENCYRIGHTFUL_SUCCESS_0:
                    evt.Result = true;
                    evt.Tip = "成功";
                    break;
                case HallCode.REV_ASS_AGENCYRIGHTFUL_ERROE_NO_EXIST_AGENT_1:
                    evt.Result = false;
                    evt.Tip = "代理商不存在";
                    break;
                case HallCode.REV_ASS_AGENCYRIGHTFUL_ERROE_NO_USER_2:
                    evt.Result = false;
                    evt.Tip = "用户不存在";
                    break;
                case HallCode.REV_ASS_AGENCYRIGHTFUL_ERROE_OPERATIONTYPE_3:
                    evt.Result = false;
                    evt.Tip = "操作类型错误";
                    break;
            }

            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
        }
    }
}
