/*
 * Holds the bonus round figures and raises an EventCenter event when one of them is set, so views
 * can redraw by reading the values back. TotalScore, BetMoney and LMGetScore raise their event
 * only when the new value differs from the stored one. LMTimes raises its event on every
 * assignment.
 */
using EventHandleModel;

namespace FruitsSlot
{
    public class LittleMarryInfo
    {
        private long totalScore;
        private int betMoney;
        private int lmTimes;
        private int lmGetScore;

        /// <summary>
        /// 小玛利总得分
        /// </summary>
        public long TotalScore
        {
            get { return totalScore; }
            set
            {
                // Setting the same value stores it and raises nothing; for example, resetting
                // TotalScore to 0 when it is already 0 triggers no event.
                if (totalScore == value)
                {
                    totalScore = value;
                }
                else
                {
                    totalScore = value;
                    Tools.HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new DetailUserMoneyChangeResult());
                }
            }
        }
        /// <summary>
        /// 投注
        /// </summary>
        public int BetMoney
        {
            get { return betMoney; }
            set
            {
                if (betMoney == value)
                {
                    betMoney = value;
                }
                else
                {
                    betMoney = value;
                    Tools.HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new DetailUserBetChangeResult());
                }
            }
        }
        /// <summary>
        /// 小玛利局次
        /// </summary>
        public int LMTimes
        {
            get { return lmTimes; }
            set
            {
                // There is no equality check here, so every assignment of the round count raises
                // the event, even when the count is unchanged.
                lmTimes = value;
                Tools.HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new DetailLMTimesChangeResult());
            }
        }
        /// <summary>
        /// 当局得分
        /// </summary>
        public int LMGetScore
        {
            get { return lmGetScore; }
            set
            {
                if (lmGetScore == value)
                {
                    lmGetScore = value;
                }
                else
                {
                    lmGetScore = value;
                    Tools.HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new DetailLMGetScoreChangeResult());
                }
            }
        }
    }
}
