/*
 * Handles the bet-area buttons and the chip-choice button animation. VelveViaBetAreaBar gathers
 * its child area items, and an item's place in that list gives its BetArea. When an area is
 * clicked, VelveViaBetAreaItem checks the chosen chip, the player's money and the per-player limit
 * against GameConfig. It then stores the area on the controller content and asks it to send the
 * bet.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;
using DG.Tweening;
using System.Collections.Generic;


namespace VelveVia
{
    /// <summary>
    /// On a chip button, selection raises it to the height of the sibling named "Pos" and turns it
    /// white. ResetState lowers it back and turns it gray.
    /// </summary>
    public class ButtonClipAnimation : MonoBehaviour, UnityEngine.EventSystems.IDeselectHandler, UnityEngine.EventSystems.ISelectHandler
    {
        private Vector3 vecPos;//筹码选择位置
        private Vector3 vecself;//默认位置
        private void Awake()
        {
            // Requires a sibling called "Pos" under the same parent; the start position is saved
            // so ResetState can go back to it.
            vecPos = transform.parent.FindChild("Pos").localPosition;
            vecself = transform.localPosition;
        }

        public void ResetState()
        {
            (transform.DOLocalMoveY(vecself.y, 0.25f)).SetEase(Ease.OutQuad);
            transform.GetComponent<Image>().color = Color.gray;
        }
		public void OnDeselect ( UnityEngine.EventSystems.BaseEventData eventData )
		{
		}

        public void OnSelect(UnityEngine.EventSystems.BaseEventData eventData)
        {
            (transform.DOLocalMoveY(vecPos.y, 0.25f)).SetEase(Ease.OutQuad);
            transform.GetComponent<Image>().color = Color.white;
        }
    }

    /// <summary>
    /// 下注区总容器
    /// </summary>
    public class VelveViaBetAreaBar : MonoBehaviour
    {
        private List<VelveViaBetAreaItem> items;


        private void Awake()
        {
            Init();
        }

        private void Init()
        {
            // GetComponentsInChildren follows hierarchy order, and that order gives each area its
            // BetArea index.
            items = new List<VelveViaBetAreaItem>();
            VelveViaBetAreaItem[] tmp = this.transform.GetComponentsInChildren<VelveViaBetAreaItem>();
            if (tmp == null) return;
            items.AddRange(tmp);

        }
        /// <summary>
        /// An area's index is its position among child VelveViaBetAreaItem components in hierarchy
        /// order. Reordering children in the scene changes which BetArea each button bets on. It
        /// returns BetArea.NULL for an item that is not a child.
        /// </summary>
        public BetArea ReturnBerArea(VelveViaBetAreaItem item)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (item == items[i])
                    return (BetArea)i;


            }

            return BetArea.NULL;
        }



    }

    /// <summary>
    /// 单下注区
    /// </summary>
    public class VelveViaBetAreaItem : VelveViaBetAreaBar
    {

        private Button self;
        private VelveViaBetAreaBar parent;

        private void Awake()
        {
            self = this.transform.GetComponent<Button>();
            Init();
        }

        private void Init()
        {
            // The direct parent must carry VelveViaBetAreaBar, or later lookups of this area fail.
            parent = this.transform.parent.GetComponent<VelveViaBetAreaBar>();
            self.onClick.AddListener(ButtonSelfClick);
        }


        private void OnDestroy()
        {
            self.onClick.RemoveListener(ButtonSelfClick);
        }



        /// <summary>
        /// The click sound plays before any check, so it also plays when a bet is refused. The
        /// checks run in order: a chip is chosen, money covers one chip, the limit holds, and the
        /// area resolves. The first check that fails shows a message and ends the click.
        /// </summary>
        private void ButtonSelfClick()
        {
            GoldSharkAudioManager.instance.PlayBetAudio();
            if (VelveViaController.Instance.gsContent.betType == BetType.NULL)
            {
                PopMessageView.Instance.ShowPopMessage("请先选择筹码再下注", 3f);
                return;
            }

            if (VelveViaController.Instance.gsContent.myInfo.iMoney < HNSingleton<GameConfig>.Instance.iBetValue[(int)VelveViaController.Instance.gsContent.betType])
            {
                PopMessageView.Instance.ShowPopMessage("金币不足", 3f);
                return;
            }

            // The limit counts own bets on all areas. For example, with 900 already placed, a 200
            // chip and a limit of 1000, 1100 is over the limit and the bet is refused.
            if (ReturnSingleTotalBet() + HNSingleton<GameConfig>.Instance.iBetValue[(int)VelveViaController.Instance.gsContent.betType] > HNSingleton<GameConfig>.Instance.iSingleBetLimit)
            {
                PopMessageView.Instance.ShowPopMessage("不能超过个人最高下注限制！", 3f);
                return;
            }

            BetArea temp = parent.ReturnBerArea(this);
            if (temp == BetArea.NULL)
            {
                Debug.Log("BetArea is null!!!");
                return;
            }
            // The area is stored on the content before RequestBet, so anything reading betArea
            // during the request sees this area.
            VelveViaController.Instance.gsContent.betArea = temp;
            VelveViaController.Instance.gsContent.RequestBet((int)temp);
        }

        // 从InfoItem中获取情况
        private long ReturnSingleTotalBet()
        {
            long selNum = 0;
            for (int i = 0; i < 11; i++)
                selNum += VelveViaController.Instance.betInfoBar.items[i].SelfNum;

            return selNum;
        }
    }
}
