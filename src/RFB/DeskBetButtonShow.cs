/*
 * Turns taps on the table's betting areas into bet requests. Awake binds each child Button to area
 * 0, 1 or 2 by the first character of its name, and Update records the world position of each new
 * touch. A click then passes that area and the last recorded position to
 * RFB_GameLogicTable.Instance.UserBet.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    /// <summary>
    /// 龙虎斗真实下注按钮触发点击(默认屏幕分三块，左中右。)
    /// </summary>
    public class DeskBetButtonShow : MonoBehaviour
    {
        public GameObject demo;
        public Transform parent;
        public Transform start;
        Vector3 mousePos = Vector3.one;

        void Awake()
        {
            Button[] buttonArr = transform.GetComponentsInChildren<Button>();
            //验证数据
            if (buttonArr == null || buttonArr.Length < 1)
                return;

            //触发按钮
            for (int i = 0; i < buttonArr.Length; i++)
            {
                string name = buttonArr[i].gameObject.name;
                int index;
                // A name whose first character is not a digit fails to parse and leaves index at
                // 0, so that button is bound to area 0; digits above 2 match no case and get no
                // listener.
                int.TryParse(name.Substring(0, 1), out index);

                switch (index)
                {
                    case 0:
                        buttonArr[i].onClick.AddListener(OnArea0Click);
                        break;
                    case 1:
                        buttonArr[i].onClick.AddListener(OnArea1Click);
                        break;
                    case 2:
                        buttonArr[i].onClick.AddListener(OnArea2Click);
                        break;
                }
            }
        }
        void OnArea2Click()
        {
            SendMsg(2);
        }
        void OnArea1Click()
        {
            SendMsg(1);
        }
        void OnArea0Click()
        {
            SendMsg(0);
        }

        void SendMsg(byte areaIndex)
        {
            if (!RFB_GameLogicTable.IsAlive)
                return;

            // With no chip chosen, the bet is refused and an error prompt is shown instead.
            if (RFB_GameData.Instance.chosenChipValue == 0)
            {
                PopMessageView.Instance.ShowPopMessage(GetString.GetErrorBetRemind(9), 3);
                return;
            }

            // mousePos is whatever the last began touch set, or Vector3.one if no touch has been
            // seen yet.
            RFB_GameLogicTable.Instance.UserBet(areaIndex, mousePos);
        }
        /// <summary>
        /// Keeps two taps on the exact same spot from sharing one position.
        /// </summary>
        void RandomInputPos(Vector3 inputPos)
        {
            //防止点击的值刚好一样
            if (inputPos == mousePos)
            {
                // Each of x and y moves by up to 20% of itself, e.g. x = 10 becomes a value from 8
                // to 12; z is set to 0.
                float x = inputPos.x + Random.Range(-inputPos.x * 0.2f, inputPos.x * 0.2f);
                float y = inputPos.y + Random.Range(-inputPos.y * 0.2f, inputPos.y * 0.2f);

                mousePos = new Vector3(x, y, 0);
            }
            else
            {
                mousePos = inputPos;
            }
        }

        void Update()
        {
            //触摸
            if (Input.touchCount > 0)
            {
                // Only the first touch in its Began phase records a position; mouse clicks do not
                // update mousePos.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    RandomInputPos(mouseWorldPos);
                }
            }
        }
    }
}
