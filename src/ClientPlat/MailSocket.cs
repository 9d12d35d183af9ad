/*
 * Sends mail requests to the platform socket and turns each reply packet into a hall event. Both
 * message kinds share main ID 158. Sub-ID 1 requests the mail list, and each reply carries one
 * MSG_SC_MailEntity. Sub-ID 2 claims a mail's reward, and its reply carries an MSG_SC_MailReward.
 * The singleton's constructor registers both reply handlers; each handler checks the payload size,
 * unpacks the bytes into the matching class and raises MailInitEvent or MailReadEvent on the event
 * center for the UI.
 */
using System;
using System.Runtime.InteropServices;
using Common;
using Tools;
using HallEvent;
using UnityEngine;

namespace ClientPlat
{
    /// <summary>
    /// Sequential layout with Pack = 1 leaves no padding, so the fields must match the server's
    /// bytes in order and size: 4 + 48 + 100 + 7×4 + 8 gives 188 bytes per entity.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class MSG_SC_MailEntity
    {
        public int mailId;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public sbyte[] title;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public sbyte[] content;

        public int mailType;
        public int mailIcon;
        public int rewardItemId1;
        public int rewardItemCount1;
        public int rewardItemId2;
        public int rewardItemCount2;
        public int hasRead;
        public long time;
    }

    /// <summary>
    /// Packed the same way: 4 + 4 + 8 + 8 + 4×4 gives 40 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class MSG_SC_MailReward
    {
        public int errorCode;
        public int mailId;
        public long gold;
        public long diamond;
        public int itemId1;
        public int itemId2;
        public int count1;
        public int count2;
    }

    public class MailSocket : HNSingleton<MailSocket>
    {
        public MailSocket()
        {
            AddListen();
        }

        void AddListen()
        {
            // Handlers are bound only in the constructor, so replies reach this class once the
            // singleton instance exists; the request methods below are called through Instance.
            PlatFormSocket.Instance.AddProcess(158u, 1u, RequestMailListListen);
            PlatFormSocket.Instance.AddProcess(158u, 2u, ResquestMailRewardListen);

        }

        void RemoveListen()
        {
            if (PlatFormSocket.Instance != null)
            {
                PlatFormSocket.Instance.RemoveProcess(158u, 1u);
                PlatFormSocket.Instance.RemoveProcess(158u, 2u);
            }
        }

        public void RequestMailList()
        {
            // Sends 0 as payload; each reply packet holds a single mail entity, so a list of N
            // mails produces N separate MailInitEvents.
            PlatFormSocket.Instance.SendData(158u, 1u, 0);
        }

        void RequestMailListListen(IProtocol package)
        {
            uint mainID = ((INetHead)package).MainID;
            uint assID = ((INetHead)package).AssID;
            uint handleCode = ((INetHead)package).HandleCode;

            byte[] data = package.GetData();
            MSG_SC_MailEntity mail = new MSG_SC_MailEntity();
            // A payload whose size AssertSize rejects is logged and dropped, and no event is
            // raised for it.
            if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), mail.GetType()))
            {
                Debug.Log("解析错误");
                return;
            }
            mail = (MSG_SC_MailEntity)HNNetToolKit.Instance.BytesToStruct(data, mail.GetType());

            MailInitEvent evt = new MailInitEvent();
            evt.mail = mail;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(evt);
        }

        public void ResquestMailReward(int mailId)
        {
            // The mail id is the payload; the reply carries it back in MSG_SC_MailReward.mailId,
            // which rows use to pick out their own result.
            PlatFormSocket.Instance.SendData(158u, 2u, mailId);
        }

        void ResquestMailRewardListen(IProtocol package)
        {
            uint mainID = ((INetHead)package).MainID;
            uint assID = ((INetHead)package).AssID;
            uint handleCode = ((INetHead)package).HandleCode;

            byte[] data = package.GetData();
            MSG_SC_MailReward reward = new MSG_SC_MailReward();
            if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), reward.GetType()))
            {
                Debug.Log("解析错误");
                return;
            }
            reward = (MSG_SC_MailReward)HNNetToolKit.Instance.BytesToStruct(data, reward.GetType());

            MailReadEvent evt = new MailReadEvent();
            evt.reward = reward;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(evt);
        }
    }
}
