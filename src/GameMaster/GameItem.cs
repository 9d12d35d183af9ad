/*
 * Handles selection of one game entry: a new selection turns the label red, stores its info as
 * GMManager.selectGame and refreshes the room list, while a deselection only turns it black.
 */
using UnityEngine;
using UnityEngine.UI;


using RoomInterface;

namespace GameMaster
{
    public class GameItem : MonoBehaviour
    {
        /// <summary>
        /// Set by GMManager.SetGameInfo when the entry is cloned.
        /// </summary>
        public GameInfo info;
        Toggle toggle;
        bool isSelected;

        void Start()
        {
            toggle = GetComponent<Toggle>();
            isSelected = false;
        }

        void Update()
        { 
        }


        public void SelectChange(bool value)
        {
            // A repeated true while already selected returns early, so the room list is not
            // refreshed twice.
            if(isSelected && value)
            {
                return;
            }
            isSelected = value;
            if(!value)
            {
                GetComponent<Text>().color = Color.black;
                return;
            }
            GetComponent<Text>().color = Color.red;

            // selectGame must be set before RoomInfoRefresh, which filters and requests rooms by
            // its gameId.
            InstanceManager.GMManager.selectGame = info;
            GMLog.Log("选中游戏:"+info.gameId);
            InstanceManager.GMManager.RoomInfoRefresh();
        }

    }



}
