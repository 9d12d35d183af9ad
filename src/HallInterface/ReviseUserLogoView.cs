/*
 * Lists the player's head icons and keeps the highlighted one in step with the account's logo id.
 * Awake binds the list content, the item template and the return button. Each OnEnable wires the
 * button and the revise-logo listener, then fills the list: extra logo ids first, then consecutive
 * ids from 0. When the revise-logo event fires, the highlight moves to the new id and a message is
 * shown; the return button publishes the current icon and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Tools;
using EventHandleModel;
using UserInterface;
using CellInteraction;
using HallEvent;
namespace HallInterface
{
    public class ReviseUserLogoView : UIPageBase
    {
        UserView userView;
        Transform itemContent;
        GameObject logoItem;
        Button ButtonReturn;
        /// <summary>
        /// Item shown as in use; the revise-logo handler moves this to the item whose id matches
        /// the new logo.
        /// </summary>
        private LogoItem _CurrentItem;

        private int LogoCount = 5;
        private List<LogoItem> _Items = new List<LogoItem>();

        #region GameObjectBind & EventBind & EventRemove & EventListener

        /// <summary>
        /// GameObject绑定
        /// </summary>
        void Awake() 
        {
            GameObjectBind();
        }

        void Start()
        {

        }
        #endregion
        /// <summary>
        /// Linear scan of _Items; returns null when no item has that id.
        /// </summary>
        LogoItem QuerryItemByID(int logoId)
        {
            foreach (LogoItem item in _Items)
            {
                if (item.LogoID == logoId)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Creates an item only for an unlisted id that has a sprite, and returns true only then; a
        /// duplicate id or a missing sprite returns false and changes nothing, which keeps ids in
        /// _Items unique.
        /// </summary>
        private bool AddLogo(int logo,bool bUsedLogo)
        {
            LogoItem item = QuerryItemByID(logo);
            if (item == null)
            {
                Sprite sprite = UserInfo.UserLogoIconByLogoId(logo);
                if (sprite == null)
                    return false;
                item = LogoItem.GetInstance(logoItem,itemContent,logo,sprite,bUsedLogo);
                if (bUsedLogo)
                {
                    _CurrentItem = item;
                }
				_Items.Add(item);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        void InitData()
        {
            int i = 0;
            int logo = (int)GameController.Instance.GetContent<UserInfoContent>().userInfo.LogoID;
            int[] extLogo = GameController.Instance.UserContent.Detail.ExtLogos;
            if (extLogo != null)
            {
                for(int j = 0;j < extLogo.Length;j++)
                {
                    i = extLogo[j];
                    AddLogo(extLogo[j], i == logo);
               }
            }
            i = 0;
            // Tries ids 0, 1, 2 … and stops at the first one already listed or without a sprite;
            // with sprites for 0 to 9 and nothing listed, ids 0 to 9 are added and 10 ends the
            // loop. On a later OnEnable id 0 is already listed, so the loop ends at once.
            while (AddLogo(i,i == logo))
            {
                i++;
            }
        }
        /// <summary>
        /// GameObject对象获取和UI事件
        /// </summary>
        protected override void GameObjectBind()
        {
            // The owning UserView sits two levels up; it holds the user content and hides this
            // panel.
            userView = transform.parent.parent.GetComponent<UserView>();
            itemContent = Bind<Transform>("LogoList/Mask/Content");
            logoItem = Bind<Transform>(itemContent.Find("Item")).gameObject;
            ButtonReturn = Bind<Button>(transform.Find("ButtonReturn"));
        }

        /// <summary>
        /// 注册UI事件
        /// </summary>
        protected override void EventBind()
        {
            ButtonReturn.onClick.AddListener(ButtonCancleClick);
        }

        /// <summary>
        /// 移除UI事件
        /// </summary>
        protected override void EventRemove()
        {
            ButtonReturn.onClick.RemoveListener(ButtonCancleClick);
        }
        #region UI子控件触发的事件函数

        /// <summary>
        /// 返回按钮事件
        /// </summary>
        private void ButtonCancleClick()
        {
            // Publishes the icon for the stored logo id so the head icon elsewhere matches any
            // change made here.
            RichBehaver.PushEvent(new UpdateUserHeadIconResult { HeadIcon = UserInfo.UserLogoIconByLogoId((int)userView._Content.userInfo.LogoID) });
            userView.HidePanel(gameObject);
        }
        #endregion
        #region 事件监听及回调函数

        /// <summary>
        /// 添加事件监听
        /// </summary>
        void AddListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.UserInfo_ReviseLogo_Event, ReviseUserLogoNumberResult);
        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        void RemoveListener()
        {
            // At teardown the event centre may already be gone, so removal is skipped.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
                return;
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.UserInfo_ReviseLogo_Event, ReviseUserLogoNumberResult);
        }
        /// <summary>
        /// 修改图标返回
        /// </summary>
        /// <param name="evt"></param>
        void ReviseUserLogoNumberResult(IEvent evt)
        {           
			UserInfoReviseLogoResult infoResult = evt as UserInfoReviseLogoResult;
            int logo = (int)userView._Content.userInfo.LogoID;
            // Moving from logo 3 to 5 calls SetButtonState(5) on item 3, then on item 5, which
            // becomes _CurrentItem; if no item has the new id, _CurrentItem stays the old one.
            if (_CurrentItem != null)
            {
                _CurrentItem.SetButtonState(logo);
            }
            foreach(LogoItem item in _Items)
            {
                if (item.LogoID == logo)
                {
                    item.SetButtonState(logo);
                    _CurrentItem = item;
                    break;
                }
            }
            string str =  "头像修改成功!";
            MessageBox.Show(str, new MessageBox.CallBack(() =>
            {
            }), new MessageBox.CallBack(() =>
            {
            }), "取消", "确定", false);
        }
        #endregion 

        #region Mono 声明周期

        /// <summary>
        /// 初始化数据
        /// </summary>
        void OnEnable()
        {
            EventBind();
            AddListener();
            InitData();
        }

        /// <summary>
        /// 移除UI事件
        /// </summary>
        void OnDisable()
        {
            EventRemove();
        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        void OnDestroy()
        {
            RemoveListener();
        }

        #endregion
    }
}
