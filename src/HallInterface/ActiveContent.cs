/*
 * Keeps notice data and its network handling. The constructor registers NoticeShowListen for the
 * notice main/sub protocol pair, and Dispose unregisters it. RequestEnter creates or re-shows
 * ActiveView and sends a list request each time. Reply code 9 carries one notice, which is
 * appended to two parallel lists. Code 10 pushes NoticeShowListResult so the view can rebuild.
 */
using CellInteraction;
using HallInterface;
using System;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UserInterface;

namespace HallInterface
{
    public class ActiveContent : GameContent
    {
        /// <summary>
        /// This list runs parallel to NoticeContentLsit: index i of each belongs to the same
        /// notice. ActiveView clears both lists when the page is left.
        /// </summary>
        public List<string> NoticeButtonList = new List<string>();

        public List<string> NoticeContentLsit = new List<string>();

        public ActiveContent()
        {
            Init();
        }

        private void Init()
        {
            
            ModuleContent.AddProcess(ActiveProtocalID.MDM_GP_GAME_Notice, ActiveProtocalID.ASS_GP_Notice_List, NoticeShowListen);
            
        }


        public override void Dispose()
        {
            base.Dispose();
            ModuleContent.RemoveProcess(ActiveProtocalID.MDM_GP_GAME_Notice, ActiveProtocalID.ASS_GP_Notice_List);
        }

        /// <summary>
        /// 数据user info 型
        /// </summary>
        public UserInfo userInfo
        {
            get
            {
                return gameController.GetContent<UserContent>().Detail;
            }
        }

        public override UIPageBase RequestEnter(object o)
        {
            
            return CreateActiveView();

        }


        /// <summary>
        /// The page is built from the prefab only when the controller has none; otherwise the
        /// existing page is shown again.
        /// </summary>
        private UIPageBase CreateActiveView()
        {
            ActiveView page = gameController.GetPage<ActiveView>();
            if (page == null)
            {
                page = UIPageBase.Create<ActiveView>("UIPrefabs/ActiveUI");
                gameController.AddPage<ActiveView>(page);
            }
            else
            {
                page.Show();
            }

            // The request is sent whether the page was new or reused, and the replies append to
            // the lists without clearing them.
            NoticeLsitRequest();
            return page;
        }

        public void NoticeLsitRequest()
        {
            ModuleContent.SendData(ActiveProtocalID.MDM_GP_GAME_Notice, ActiveProtocalID.ASS_GP_Notice_List);
        }
        public void ActiveListRequest()
        {
        }

        private void NoticeShowListen(Common.IProtocol package)
        {
            uint subCode = package.HandleCode;

            byte[] data = package.GetData();
            switch (subCode)
            {
                case 9:     // get notice list
                    {
                        MSG_GP_S_Notice_Item _resulte = new MSG_GP_S_Notice_Item();
                        // Data too small or too large for the struct is dropped without adding an
                        // entry.
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, _resulte.GetType()))
                        {
                            return;
                        }
                        _resulte = (MSG_GP_S_Notice_Item)HNNetToolKit.Instance.BytesToStruct(data, _resulte.GetType());

                        NoticeButtonList.Add(HNNetToolKit.Instance.SbyteArrayToString(_resulte.szTitle));
                        // ResolveRichText returns null for empty content, so the content list can
                        // hold null while the title list holds text.
                        NoticeContentLsit.Add(ResolveRichText(HNNetToolKit.Instance.SbyteArrayToString(_resulte.szContent)));
                    }
                    break;
               case 10:
                    {
                        NoticeShowListResult result = new NoticeShowListResult();
                        ModuleContent.PushEvent(result);
                    }
                    break;
                default:
                    break;
            }
        }

        private void ActiveShowListen(Common.IProtocol package)
        {

        }

        private string ResolveRichText( string richText)
        {
            if (richText == string.Empty)
            {
                return null;
            }

            richText = richText.Replace(" ", string.Empty);
            richText = richText.Replace("/", "　");
            richText = richText.Replace("##n", "\n");
            return richText;
        }
    }
}
