/*
 * Shows one room's tables and seats for the GM client and fetches per-player details over the room
 * socket. InitUI rebuilds the list from the GM manager's player list, table count and seat count.
 * It clones a table template and one player row per seat, and each occupied row's button sends
 * request 190/5 with that player's id. The 190/5 reply is decoded into PlayDetailInfo and
 * published as an InitDetailPlayerUIEvent through the event center. Handlers for 190/3 and 190/5
 * exist only while the component is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Text;
using Common;
using UnityEngine.UI;
using ClientPlat;
using Tools;

namespace GameMaster
{
    public class TableList : MonoBehaviour
    {
        public Transform TableTemplate;
        public Transform PlayerTemplate;
        public Text RoomName;
        void OnEnable()
        {
            RoomSocket.Instance.AddProcess(190u, 3u, RecvConfigInfo);
            RoomSocket.Instance.AddProcess(190u, 5u, RecvDetailPlayerInfo);
        }

        void OnDisable()
        {
            RoomSocket.Instance.RemoveProcess(190u, 3u);
            RoomSocket.Instance.RemoveProcess(190u, 5u);
        }

        public void ButtonGetConfig()
        {
            RoomSocket.Instance.SendData(190u, 3u);
        }

        public void RecvConfigInfo(IProtocol package)
        {
            uint mainid = package.MainID;
            uint assid = package.AssID;
            uint code = package.HandleCode;

            byte[] data = package.GetData();
            string jsonString = HNNetToolKit.Instance.ByteArrayToString(data);
            var dict = MiniJSON.HNJson.Deserialize(jsonString) as Dictionary<string, object>;
        }

        public void ShowDetail(int playerId)
        {
            RoomSocket.Instance.SendData(190u, 5u, playerId);
        }

        public void RecvDetailPlayerInfo(IProtocol package)
        {
            uint mainid = package.MainID;
            uint assid = package.AssID;
            uint code = package.HandleCode;

            byte[] data = package.GetData();

            //序列化byte[]数据
            var playerInfo = new MSG_GM_PlayerInfo();
            playerInfo = (MSG_GM_PlayerInfo)HNNetToolKit.Instance.BytesToStruct(data, playerInfo.GetType());

            PlayDetailInfo info = new PlayDetailInfo();

            info.userId = playerInfo.dwUserID;
            // IntToIp reads the highest byte of the packed address as the first octet.
            info.IPAddress = IntToIp((long)playerInfo.dwUserIP);
            info.account = HNNetToolKit.Instance.ByteArrayToString(playerInfo.szName);
            info.userName = HNNetToolKit.Instance.ByteArrayToString(playerInfo.nickName);
            info.beginMoney = playerInfo.i64Money;
            info.currentMoney = playerInfo.i64CurrentGameMoney;
            info.ControlValue = playerInfo.ControlValue;
            // Any non-zero isControl byte counts as controlled.
            info.isControl = playerInfo.isControl != 0;
            info.onLineTime = playerInfo.iOnlineTime;
            info.posIndex = playerInfo.bDeskStation;
            info.tableIndex = playerInfo.bDeskNO;

            InitDetailPlayerUIEvent evt = new InitDetailPlayerUIEvent();
            evt.info = info;
            // Published through the event center, so this class holds no reference to whatever
            // shows the detail.
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(evt);
        }

        public void InitUI()
        {
            var playList = InstanceManager.GMManager.playerInfo;

            int tableCount = InstanceManager.GMManager.tableCount;
            int playerCount = InstanceManager.GMManager.perTablePlayerCount;

            // Old rows are cleared first, so calling InitUI again does not stack duplicate tables.
            ClearTableListUI();

            Debug.Log("成功调用");
            for (int i = 0; i < tableCount; i++)
            {
                var go = Instantiate(TableTemplate.gameObject);
                go.transform.SetParent(TableTemplate.parent);
                go.transform.localScale = Vector3.one;
                // Tables are labelled by their zero-based index, so the first table shows 0.
                go.GetComponent<Text>().text = i + "号桌";
                go.SetActive(true);
                for (int j = 0; j < playerCount; j++)
                {
                    // Seats are matched on both table and seat index; a seat with no matching
                    // player becomes an empty row.
                    PlayInfo p = InstanceManager.GMManager.playerInfo.Find((o) =>
                    {
                        if (o.tableIndex == i && o.posIndex == j)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    });

                    var playerGo = Instantiate(PlayerTemplate.gameObject);
                    playerGo.transform.SetParent(PlayerTemplate.parent);
                    playerGo.transform.localScale = Vector3.one;
                    playerGo.SetActive(true);
                    // Empty seats get a placeholder name, blank fields, a hidden detail button and
                    // a non-interactive toggle.
                    if (p == null)
                    {
                        playerGo.transform.FindChild("Name").GetComponent<Text>().text = "空位";
                        playerGo.transform.FindChild("Id").GetComponent<Text>().text = string.Empty;
                        playerGo.transform.FindChild("Index").GetComponent<Text>().text = string.Empty;
                        playerGo.transform.FindChild("EarnedMoney").GetComponent<Text>().text = string.Empty;
                        playerGo.transform.FindChild("OnlineTime").GetComponent<Text>().text = string.Empty;
                        playerGo.transform.FindChild("Button").gameObject.SetActive(false);
                        playerGo.GetComponent<Toggle>().interactable = false;
                    }
                    else
                    {
                        playerGo.transform.FindChild("Name").GetComponent<Text>().text = p.userName;
                        playerGo.transform.FindChild("Id").GetComponent<Text>().text = p.userId.ToString();
                        playerGo.transform.FindChild("Index").GetComponent<Text>().text = p.posIndex.ToString();
                        playerGo.transform.FindChild("EarnedMoney").GetComponent<Text>().text = p.addMoney;
                        playerGo.transform.FindChild("OnlineTime").GetComponent<Text>().text = p.onLineTimeString;
                        // Robot players are shown with a red name.
                        if (p.isRobot)
                        {
                            playerGo.transform.FindChild("Name").GetComponent<Text>().color = Color.red;
                        }

                        // The id is copied into a local before the listener is added, so each
                        // button's lambda keeps its own player's id.
                        int playerId = p.userId;
                        playerGo.transform.FindChild("Button").GetComponent<Button>()
                            .onClick.AddListener(() => { ShowDetail(playerId); });

                    }


                }
            }

            // There is one row per table header plus one per seat, at 20 units each. For example,
            // 3 tables of 4 seats give (4 + 1) * 3 = 15 rows and a content height of 300.
            int totalPlayerCount = (playerCount + 1) * tableCount;

            transform.FindChild("PlayerList").GetComponent<ScrollRect>().content.sizeDelta = new Vector2(0, totalPlayerCount * 20);
            // Moves the scroll content back to its local origin after a rebuild.
            transform.FindChild("PlayerList").GetComponent<ScrollRect>().content.localPosition = Vector3.zero;

            this.gameObject.SetActive(true);
        }
        #region 辅助性代码

        private void ClearTableListUI()
        {
            int childCount = TableTemplate.parent.childCount;
            // Walks backwards from the last child down to index 1, skipping both templates. Each
            // row is deactivated before Destroy, which removes the object only at the end of the
            // frame.
            for (int i = childCount - 1; i > 0; i--)
            {
                var item = TableTemplate.parent.GetChild(i).gameObject;
                if (item == TableTemplate.gameObject || item == PlayerTemplate.gameObject)
                {
                    continue;
                }

                item.SetActive(false);
                Destroy(item);
            }
        }

        #endregion



        public void SetRoomName(string name)
        {
            this.RoomName.text = name;
        }

        /// <summary>
        /// Deactivating first runs OnDisable, which unregisters the 190 handlers before the room
        /// socket is closed.
        /// </summary>
        public void ExitRoom()
        {
            gameObject.SetActive(false);
            RoomSocket.Instance.Close();
        }

        /// <summary>
        /// Reads the value as four bytes, high byte first, and uses only the low 32 bits. For
        /// example, 3232235777 (0xC0A80101) gives 192.168.1.1.
        /// </summary>
        public static string IntToIp(long ipInt )
        {
            StringBuilder sbIPAddress = new StringBuilder();
            sbIPAddress.Append((ipInt >> 24) & 0xFF).Append(".");
            sbIPAddress.Append((ipInt >> 16) & 0xFF).Append(".");
            sbIPAddress.Append((ipInt >> 8) & 0xFF).Append(".");
            sbIPAddress.Append((ipInt & 0xFF));
            return sbIPAddress.ToString();
        }
    }
}
