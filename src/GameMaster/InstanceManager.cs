/*
 * Gives static, lazily cached access to the scene's Login, GMManager, TableList and
 * UserInfoManager components, each found by child name under "Canvas". While enabled it routes the
 * InitRoom and InitDetailInfo events to the table list and user-info panels, and on destroy it
 * marks the game as quitting and closes both the platform and room sockets.
 */
using UnityEngine;

using EventHandleModel;
using Tools;

namespace GameMaster
{
    public class InstanceManager : MonoBehaviour
    {
        /// <summary>
        /// Static cache; Unity's == null is true for a destroyed object, so the getter looks it up
        /// again after the scene is reloaded.
        /// </summary>
        private static Login login;
        public static Login Login
        {
            get
            {
                if (login == null)
                {
                    // Requires a child "Login" with a Login component under the object named
                    // "Canvas"; the other getters follow the same pattern with their own child
                    // names.
                    login = GameObject.Find("Canvas").transform.FindChild("Login").GetComponent<Login>();
                }
                return login;
            }
        }
        private static GMManager gMManager;
        public static GMManager GMManager
        {
            get
            {
                if (gMManager == null)
                {
                    gMManager = GameObject.Find("Canvas").transform.FindChild("GameManager").GetComponent<GMManager>();
                }
                return gMManager;
            }
        }

        private static TableList tableList;
        public static TableList TableList
        {
            get
            {
                if (tableList == null)
                {
                    tableList = GameObject.Find("Canvas").transform.FindChild("TableList").GetComponent<TableList>();
                }
                return tableList;
            }
        }

        private static UserInfoManager userInfoManager;
        public static UserInfoManager UserInfoManager
        {
            get
            {
                if (userInfoManager == null)
                {
                    userInfoManager = GameObject.Find("Canvas").transform.FindChild("UserInfo").GetComponent<UserInfoManager>();
                }
                return userInfoManager;
            }
        }

        void OnEnable()
        {
            // Non-permanent listeners, added and removed together with this component's enabled
            // state.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GMEvent.InitRoom, InitTableUI);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GMEvent.InitDetailInfo, InitDetailUI);
        }

        void OnDisable()
        {
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GMEvent.InitRoom, InitTableUI);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GMEvent.InitDetailInfo, InitDetailUI);
        }

        void InitTableUI(IEvent evt)
        {
            InitDeskListUIEvent eve = evt as InitDeskListUIEvent;
            // The room name is set before InitUI builds the table list.
            TableList.SetRoomName(eve.roomName);
            TableList.InitUI();
        }

        void InitDetailUI(IEvent evt)
        {
            InitDetailPlayerUIEvent eve = evt as InitDetailPlayerUIEvent;
            UserInfoManager.ShowDetailInfo(eve.info);
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// 场景销后，结束SOCKET 监听，关闭SOCKET
        /// </summary>
        void OnDestroy()
        {
            // Both sockets are closed when this object is destroyed.
            GameController.IsQuitGame = true;
            ClientPlat.PlatFormSocket.Instance.Close();
            ClientPlat.RoomSocket.Instance.Close();
        }

    }



}
