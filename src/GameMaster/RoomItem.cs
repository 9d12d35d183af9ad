/*
 * Marks one room entry in the room list as selected. Turning it on colours its text red and makes
 * its room the GM manager's selection; turning it off colours the text black.
 */
using UnityEngine;
using RoomInterface;
using UnityEngine.UI;
namespace GameMaster
{
    public class RoomItem : MonoBehaviour
    {
        public RoomInterface.RoomInfo info;
        #region 界面资源
        private Toggle toggle;
        #endregion

        private bool isSelected;
        // Use this for initialization
        void Start()
        {
            toggle = GetComponent<Toggle>();
            isSelected = false;
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void SelectChange(bool value)
        {
            // A repeated true is ignored, so re-selecting an already selected room neither
            // recolours it nor logs again.
            if (isSelected && value)
            {
                return;
            }

            isSelected = value;
            if (!value)
            {
                var selectText = GetComponent<Text>();
                selectText.color = Color.black;

                return;
            }

           	{
                var selectText = GetComponent<Text>();
                selectText.color = Color.red;
             
                InstanceManager.GMManager.selectRoom = info;
                GMLog.Log("选中游戏:" + info.roomId + " 地址:" + info.IPAdress + " :" + info.Port);
            }
            
        }
    }
}
