/*
 * Binds one button per bet area, found by the child names "0" upward, and turns clicks into bets.
 * A click counts only in the betting state and with a chip chosen; otherwise a two-second tip is
 * shown. An accepted click builds a UserBet from the area index, the chosen chip index and the
 * player's own seat, and hands it to the game table.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Baccarat_New
{
    /// <summary>
    /// 桌面下注区域按钮 (0 到 4): 用选中的筹码下注
    /// </summary>
    public class BJL_BetAreaView : RichBehaver, IView
    {
        List<Button> areaButtons = new List<Button>();

        void Awake()
        {
            BindObjects();
            BindEvents();
        }

        public void BindObjects()
        {
            for (int i = 0; i < GameConstData.BetAreas; i++)
            {
                areaButtons.Add(SearchChild<Button>(transform, i.ToString()));
            }
        }

        public void BindEvents()
        {
            for (int i = 0; i < areaButtons.Count; i++)
            {
                // Copying i into area gives each lambda its own index. Capturing the loop variable
                // itself would hand every button the final value of i.
                int area = i;
                areaButtons[i].onClick.AddListener(() => OnAreaClick(area));
            }
        }

        public void RemoveEvents()
        {
            for (int i = 0; i < areaButtons.Count; i++)
            {
                areaButtons[i].onClick.RemoveAllListeners();
            }
        }

        void OnAreaClick(int area)
        {
            if (BJL_Gameconfig.Instance.Gamestate != GameState.GS_Bet)
            {
                PopMessageView.Instance.ShowPopMessage("请在下注时间内下注", 2.0f);
                return;
            }
            // -1 means no chip chosen yet.
            if (BJL_Gameconfig.Instance.BetChipType < 0)
            {
                PopMessageView.Instance.ShowPopMessage("请先选择筹码", 2.0f);
                return;
            }
            UserBet b = new UserBet();
            b.betArea = area;
            b.chipType = BJL_Gameconfig.Instance.BetChipType;
            // The seat number is cast to a byte, so a value above 255 would wrap around.
            b.logicNo = (byte)BJL_GameLogicTable.Instance.MySeatNo;
            BJL_GameLogicTable.Instance.PlayerBet(b);
        }

        void OnDestroy()
        {
            RemoveEvents();
        }
    }
}
