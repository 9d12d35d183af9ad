/*
 * Forwards three chip events to ChipView: bet chips flying to a player's display area, the
 * previous round's chips restored after reconnecting, and chips flying back to players. Listener
 * registration and removal use matching pairs.
 */
using RALNEVO;
using UnityEngine;

namespace RALNEVO
{
    /// <summary>
    /// 用来控制ChipView上的所有筹码移动
    /// </summary>
    public class ChipMediator : MediatorBehaviour<ChipView>
    {
        protected override void AddListener()
        {
            base.AddListener();
            //筹码飞回玩家的展示动画
            Dispatcher.Instance.AddListener(ViewEvent.MoveChipsToPlayer, MoveChipsToPlayer);
            //断线重后展示上一局的筹码展示
            Dispatcher.Instance.AddListener(ViewEvent.ShowOldChips, ShowOldChips);
            //下注筹码飞到对应的玩家筹码展示区域
            Dispatcher.Instance.AddListener(ViewEvent.ShowBetChip, ShowBetChips);
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
            Dispatcher.Instance.RemoveListener(ViewEvent.MoveChipsToPlayer, MoveChipsToPlayer);
            Dispatcher.Instance.RemoveListener(ViewEvent.ShowOldChips, ShowOldChips);
            Dispatcher.Instance.RemoveListener(ViewEvent.ShowBetChip, ShowBetChips);
        }
        //下注筹码飞到对应玩家展示位置
        void ShowBetChips(object payload)
        {
            // A direct cast, so a payload of another type throws InvalidCastException instead of
            // being ignored as in MoveChipsToPlayer.
            BetInfo betInfo = (BetInfo)payload;
            view.ShowChip(betInfo.startIndex, betInfo.chipIndex, betInfo.chipNum, betInfo.endPos);
        }
        //展示上一局的筹码
        void ShowOldChips(object payload)
        {
            // Passes the index, chip count and chip number from the payload to the view unchanged.
            OldChipInfo chipInfo = (OldChipInfo)payload;
            view.ShowOldChips(chipInfo.index,chipInfo.chipCount,chipInfo.chipNum);

        }

        //展示筹码
        void MoveChipsToPlayer(object payload)
        {
            // Only a long[] is shown. Any other payload, or null, is dropped.
            long[] chipNum = payload as long[];
            if (chipNum == null)
                return;

            view.ShowChipsBack(chipNum);
        }
    }
}
