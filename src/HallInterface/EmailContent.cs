/*
 * Keeps the client's mail list and talks to the server's mail module. Mail entries arrive one
 * packet at a time and are appended to DataList; a separate count packet then publishes the
 * collected list in a MailInitEvent. A reward reply marks the matching mail as read, hides the
 * mail red point once every entry is read and publishes a MailReadEvent. Two error codes only show
 * a popup on the main thread. RequestEmailList and RequestGetReward send the requests, and
 * RequestEnter opens or reuses the mail page.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using Tools;
using EventHandleModel;
using CellInteraction;
using HallEvent;
using UserInterface;

namespace HallInterface
{
    public class EmailContent : GameContent
    {
        /// <summary>
        /// Entries accumulate across list replies and are cleared in Dispose. MailInitEvent
        /// receives its own list holding the same item objects.
        /// </summary>
        public List<EmailItem> DataList = new List<EmailItem>();

        public EmailContent() : base()
        {
            AddProcess();
        }

        void AddProcess()
        {
            ModuleContent.AddProcess((uint)MsgGPR.Login_Mode_Mail, (uint)MsgGPR_Sub.Sub_GP_S_MAILENTITY, RequestEmailListListen);
            ModuleContent.AddProcess((uint)MsgGPR.Login_Mode_Mail, (uint)MsgGPR_Sub.Sub_GP_S_MAIL_AWARD, RequestEmailRewardListen);
        }

        #region FreeOC
        public override void Dispose()
        {
            base.Dispose();
            DataList.Clear();
            // RemoveProcess is given only the main mail id, while AddProcess registered two sub
            // ids under it.
            ModuleContent.RemoveProcess((uint)MsgGPR.Login_Mode_Mail);
        }
        #endregion

        #region Listeners
        private void RequestEmailRewardListen(IProtocol package)
        {
            uint handCode = package.HandleCode;

            switch (handCode)
            {
                case (uint)MSG_GPRM_MAIL.MAIL_ERR_ISRECEIVED:
                    // The popup goes through Loom.DispatchToMainThread rather than being shown
                    // directly from the handler.
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage("该邮件已领取！");
                    }, false, true);
                    break;
                case (uint)MSG_GPRM_MAIL.MAIL_ERR_NOTEXIST:
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage("该邮件不存在！");
                    }, false, true);
                    break;
                default:
                    byte[] data = package.GetData();
                    MSG_SC_MailReward result = new MSG_SC_MailReward();
                    // The size is checked with GetDataSize. MSG_SC_MailReward is 40 bytes with
                    // Pack = 1 (two ints, two longs, four ints). A mismatch is logged and dropped.
                    if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), result.GetType()))
                    {
                        UnityEngine.Debug.Log("解析错误");
                        return;
                    }
                    result = (MSG_SC_MailReward)HNNetToolKit.Instance.BytesToStruct(data, result.GetType());

                    MailReadEvent ev = new MailReadEvent();
                    ev.reward = result;
                    // UpdateTaskList must run before HideRedPoint so that the mail just claimed
                    // counts as read.
                    UpdateTaskList(result);
                    HideRedPoint();
                    ModuleContent.PushEvent(ev);
                    break;

            }
        }

        /// <summary>
        /// Marks every entry with the rewarded mailId as read; an id not in the list changes
        /// nothing.
        /// </summary>
        void UpdateTaskList(MSG_SC_MailReward pTransfer)
        {
            foreach (var item in DataList)
            {
                if (item.mailId == pTransfer.mailId)
                {
                    item.hasRead = true;
                }
            }
        }

        /// <summary>
        /// Hides the mail red point only when the read count equals the list size. For example, 3
        /// of 4 read keeps it and 4 of 4 hides it; an empty list (0 of 0) also hides it.
        /// </summary>
        void HideRedPoint()
        {
            int num = 0;
            foreach(var item in DataList)
            {
                if (item.hasRead) num++;
            }
            if (num == DataList.Count)
            {
                GameController.Instance.GetContent<RedPointContent>().HideRedPoint(RedPointEnum.MailRedPoint);
            }
        }

        private void RequestEmailListListen(IProtocol package)
        {
            uint handCode = package.HandleCode;

            MSG_SC_MailEntity result = new MSG_SC_MailEntity();
            switch (handCode)
            {
                // Each entity packet carries one mail. It is appended without checking for an
                // existing mailId, so a repeated id gives a second entry.
                case (uint)MSG_GPR_S_MAIL.MDM_GP_S_MAILENTITY:
                    byte[] data = package.GetData();
                    if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), result.GetType()))
                    {
                        UnityEngine.Debug.Log("解析错误");
                        return;
                    }
                    result = (MSG_SC_MailEntity)HNNetToolKit.Instance.BytesToStruct(data, result.GetType());

                    EmailItem email = new EmailItem(result);
                    DataList.Add(email);
                    break;
                // The count packet ends a batch: the list gathered so far is copied into a
                // MailInitEvent. Any other handle code is ignored.
                case (uint)MSG_GPR_S_MAIL.MDM_GP_S_MAILCOUNT:
                    MailInitEvent ev = new MailInitEvent();
                    ev.mailList.AddRange(DataList);
                    ModuleContent.PushEvent(ev);
                    break;
            }
        }

        #endregion

        #region Senders
        public void RequestGetReward(int EmailID)
        {
            // The mail id itself is sent as the payload of the award request.
            ModuleContent.SendData((uint)MsgGPR.Login_Mode_Mail, (uint)MsgGPR_Sub.Sub_GP_C_MAIL_AWARD, EmailID);
        }

        public void RequestEmailList()
        {
            // Sends 0 as the payload; the replies are handled in RequestEmailListListen.
            ModuleContent.SendData((uint)MsgGPR.Login_Mode_Mail, (uint)MsgGPR_Sub.Sub_GP_C_MAILENTITY, 0);
        }

        public override UIPageBase RequestEnter(object o)
        {
            return CreateEmailView(o);
        }

        private UIPageBase CreateEmailView(object go)
        {
            // Creates and registers the page from the prefab once; later calls only show the
            // existing instance.
            EmailView viewInstance = gameController.GetPage<EmailView>();
            if (viewInstance == null)
            {
                viewInstance = UIPageBase.Create<EmailView>("UIPrefabs/EmailUI");
                gameController.AddPage<EmailView>(viewInstance);
            }
            else
            {
                viewInstance.Show();
            }
            return viewInstance;
        }
        #endregion

        #region Extended
        public UserInfo userInfo
        {
            get { return gameController.GetContent<UserContent>().Detail; }
        }
        #endregion

    }
}
