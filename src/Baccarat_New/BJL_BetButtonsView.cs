/*
 * Drives the chip selector: one button, label and highlight per chip slot, plus a repeat-bet
 * toggle. Clicking a chip stores its index in BJL_Gameconfig.BetChipType and moves the highlight;
 * the bet area reads that index when placing a bet. The toggle writes BJL_Gameconfig.RepeatBet.
 * InitButtonsShow fits the visible buttons to the server's chip values and shows the stored
 * selection again.
 */
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Baccarat_New
{
    /// <summary>
    /// 筹码选择按钮 (0 到 4) 和续压开关
    /// </summary>
    public class BJL_BetButtonsView : RichBehaver, IView
    {
        List<Button> chipButtons = new List<Button>();
        List<Text> chipTexts = new List<Text>();
        List<GameObject> chipSelects = new List<GameObject>();
        Toggle repeat;

        public BJL_BetButtonsContent _content;

        void Awake()
        {
            BindObjects();
            BindEvents();
        }

        public void BindObjects()
        {
            for (int i = 0; i < GameConstData.ChipsCount; i++)
            {
                chipButtons.Add(SearchChild<Button>(transform, i.ToString()));
                chipTexts.Add(SearchChild<Text>(transform, string.Format("{0}/Text", i)));
                chipSelects.Add(SearchChild<Transform>(transform, string.Format("{0}/Select", i)).gameObject);
            }
            repeat = SearchChild<Toggle>(transform, "Repeat");
            _content = transform.GetComponent<BJL_BetButtonsContent>();
        }

        public void BindEvents()
        {
            for (int i = 0; i < chipButtons.Count; i++)
            {
                // Copying i gives each lambda its own slot index instead of the shared final loop
                // value.
                int index = i;
                chipButtons[i].onClick.AddListener(() => OnChipClick(index));
            }
            repeat.onValueChanged.AddListener(OnRepeatChange);
        }

        public void RemoveEvents()
        {
            for (int i = 0; i < chipButtons.Count; i++)
            {
                chipButtons[i].onClick.RemoveAllListeners();
            }
            repeat.onValueChanged.RemoveAllListeners();
        }

        /// <summary>
        /// 按服务器给的面值显示筹码按钮
        /// </summary>
        public void InitButtonsShow(List<int> chips)
        {
            for (int i = 0; i < chipButtons.Count; i++)
            {
                // Slots beyond the server's list are hidden. For example, with five slots and
                // chips {100, 500, 1000}, buttons 0 to 2 show the formatted values and buttons 3
                // and 4 are hidden.
                bool show = i < chips.Count;
                chipButtons[i].gameObject.SetActive(show);
                if (show)
                {
                    chipTexts[i].text = UtilsTool.GetMoneyStringByLong(chips[i]);
                }
            }
            // Shows the stored selection again so the highlight survives a refresh. With -1,
            // meaning no chip chosen, no highlight is shown.
            ShowSelect(BJL_Gameconfig.Instance.BetChipType);
        }

        /// <summary>
        /// 下注阶段可点
        /// </summary>
        public void ChangeButtonsState(bool isActive)
        {
            // Only whether the buttons can be clicked changes; the stored selection and its
            // highlight stay as they are.
            for (int i = 0; i < chipButtons.Count; i++)
            {
                chipButtons[i].interactable = isActive;
            }
        }

        void OnChipClick(int index)
        {
            BJL_Gameconfig.Instance.BetChipType = index;
            ShowSelect(index);
        }

        void OnRepeatChange(bool isOn)
        {
            BJL_Gameconfig.Instance.RepeatBet = isOn;
        }

        /// <summary>
        /// Exactly one highlight is lit, the one at index. An index outside the slots lights none.
        /// </summary>
        void ShowSelect(int index)
        {
            for (int i = 0; i < chipSelects.Count; i++)
            {
                chipSelects[i].SetActive(i == index);
            }
        }

        void OnDestroy()
        {
            RemoveEvents();
        }
    }
}
