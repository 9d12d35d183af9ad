/*
 * Turns clicks on the eight bet areas of the table into bet requests. Each area's handler passes a
 * fixed index to selectButton, which pairs it with the chosen chip type and sends it through
 * GameLogicTable.
 */
using UnityEngine;
using UnityEngine.UI;
using EventHandleModel;

namespace Baccarat
{
    public class BJL_Desktop : BJL_UIBehaviour
    {
        void Awake()
        {
            // The table sits beside this object's parent, under Desk/DeskTop, and not under this
            // object.
            GameObject root = transform.parent.Find("Desk/DeskTop").gameObject;
            RootUI = root;

            // Area indices are: xian 0, xiantianwang 1, xian2 2, zhuang 3, zhuangtianwang 4,
            // zhuang2 5, he 6, he2 7.
            BindObjectClick("xian", onButtonXianClick);
            BindObjectClick("xiantianwang", onButtonXianTWClick);
            BindObjectClick("xian2", onButtonXian2Click);


            BindObjectClick("zhuang", onButtonZhuangClick);
            BindObjectClick("zhuangtianwang", onButtonZhuangTWClick);
            BindObjectClick("zhuang2", onButtonZhuang2Click);

            BindObjectClick("he", onButtonHeClick);
            BindObjectClick("he2", onButtonHe2Click);
        }

        void onButtonXianClick(GameObject go)
        {
            selectButton(0);
        }

        void onButtonXianTWClick(GameObject go)
        {
            selectButton(1);
        }

        void onButtonXian2Click(GameObject go)
        {
            selectButton(2);
        }



        void onButtonZhuangClick(GameObject go)
        {
            selectButton(3);
        }

        void onButtonZhuangTWClick(GameObject go)
        {
            selectButton(4);
        }

        void onButtonZhuang2Click(GameObject go)
        {
            selectButton(5);
        }

        void onButtonHeClick(GameObject go)
        {
            selectButton(6);
        }

        void onButtonHe2Click(GameObject go)
        {
            selectButton(7);
        }



        void selectButton(int betArea)
        {
            C_S_UserNote data = new C_S_UserNote();
            // Only chip types 0 to 5 are accepted. Any other value, such as no chip picked yet,
            // shows a pop-up asking for a chip first and sends nothing.
            if (BJL_BetClip.ChouMaType >= 0 && BJL_BetClip.ChouMaType < 6)
            {
                data.iNoteArea = betArea;
                data.iChouMaType = BJL_BetClip.ChouMaType;
                GameLogicTable.Instance.PlayerBet(data);
            }
            else
            {
                PopMessageView.Instance.ShowPopMessage("请先选择筹码种类！");
                PopMessageView.Instance.ShowPopMessage("请先选择筹码种类！");
            }
        }
    }
}
