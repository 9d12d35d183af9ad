/*
 * Holds the slot game's displayed values and announces changes to the UI through the shared
 * EventCenter. Most setters compare the new value with the stored one and trigger their own result
 * event only when it differs, so repeating a value is silent. BetSingleRate triggers on every
 * assignment, and UserLogo, UserName and TotalFreeCounts trigger nothing. The constructor seeds
 * the user fields from GameLogicTable.Instance.myInfo, so that object must be filled before a
 * GDViewProperty is built. The events are built with no constructor arguments, so no value is
 * passed along with them.
 */
using UnityEngine;
using UserInterface;
using EventHandleModel;
using Tools;
namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 多财多福 视图属性
    /// </summary>

    public class GDViewProperty
    {

        private long userMoney;//玩家游戏里金币
        /// <summary>
        /// 玩家游戏金币-- 当改变后触发玩家金币更新事件
        /// </summary>
        public long UserMoney
        {
            get { return userMoney; }
            // The event fires only when the amount changes, so assigning 500 twice in a row raises
            // SVUserScoreResult once.
            set
            {
                if (userMoney == value)
                {
                    userMoney = value;
                }
                else
                {
                    userMoney = value;
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new SVUserScoreResult());
                }
            }
        }

        private long currentPond;//当前彩金池
        /// <summary>
        /// 当前彩金池-- 当值改变后触发当前奖池更改事件
        /// </summary>
        public long CurrentPond
        {
            get { return currentPond; }
            // Same compare-then-trigger rule as UserMoney, raising SVCurrentPondResult.
            set
            {
                if (currentPond == value)
                {
                    currentPond = value;
                }
                else
                {
                    currentPond = value;
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new SVCurrentPondResult());
                }
            }
        }

        private long frontPond;//上期彩金池
        /// <summary>
        /// 上期彩金池-- 当值改变后触发上期彩金池事件
        /// </summary>
        public long FrontPond
        {
            get { return frontPond; }
            // Same rule, raising SVFrontPondResult.
            set
            {
                if (frontPond == value)
                {
                    frontPond = value;
                }
                else
                {
                    frontPond = value;
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new SVFrontPondResult());
                }
            }
        }

        private int lines;//总线数
        /// <summary>
        /// 总线数量 -- 根据总线数量触发相应的游戏部件事件
        /// </summary>
        public int Lines
        {
            get { return lines; }
            // Same rule, raising SVLineResult whenever the line count changes.
            set
            {
                if (lines == value)
                {
                    lines = value;
                }
                else
                {
                    lines = value;
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new SVLineResult());
                }
            }
        }
        private int betSingleRate;//单线下注倍率
        /// <summary>
        /// 单线下注线数变化后触发界面单线变化事件
        /// </summary>
        public int BetSingleRate
        {
            get { return betSingleRate; }
            // There is no equality check here, so every assignment raises SVBetSingleRateResult,
            // even a repeat of the current value.
            set 
            {
                betSingleRate = value;
                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new SVBetSingleRateResult());
            }
        }


        private int betTotalRate;//总下注倍率
        /// <summary>
        /// 总下注倍数 -- 当变化后触发界面总下注更新
        /// </summary>
        public int BetTotalRate
        {
            get { return betTotalRate; }
            // Same compare-then-trigger rule, raising SVBetTotalRateResult.
            set
            {
                if (betTotalRate == value)
                {
                    betTotalRate = value;
                }
                else
                {
                    betTotalRate = value;
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new SVBetTotalRateResult());
                }
            }
        }

        private long winScore;//系统赢取
        /// <summary>
        /// 系统赢取金额 - 变化后触发界面更新
        /// </summary>
        public long WinScore
        {
            get { return winScore; }
            // Same rule, raising SVWinScoreResult; ShowTurnResult.GoBackHome sets it to the
            // round's iWinMoney plus iWinPond.
            set
            {
                if (winScore == value)
                {
                    winScore = value;
                }
                else
                {
                    winScore = value;
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new SVWinScoreResult());
                }
            }
        }

        private string awardTime;//开奖时间
        /// <summary>
        /// 开奖时间 -- 变化后触发界面更新
        /// </summary>
        public string AwardTime
        {
            get { return awardTime; }
            // The string comparison is by value, so an identical string assigned again fires
            // nothing.
            set
            {
                if (awardTime == value)
                {
                    awardTime = value;
                }
                else
                {
                    awardTime = value;
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new SVAwardTimeResult());
                }
            }
        }

        /// <summary>
        /// 用户头像
        /// </summary>
        private Sprite userLogo;

        /// <summary>
        /// A plain property: changing the logo raises no event, so the UI must read it itself.
        /// </summary>
        public Sprite UserLogo
        {
            get { return userLogo; }
            set { userLogo = value; }
        }

        /// <summary>
        /// 用户昵称
        /// </summary>
        private string userName;

        /// <summary>
        /// A plain property that raises no event.
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        /// <summary>
        /// 当前免费次数
        /// </summary>
        private int freeCounts;

        public int FreeCounts
        {
            get { return freeCounts; }
            // Same rule, raising SVFreeCountsResult; ShowTurnResult sets it only when
            // GameConfig.Instance.iFreeGames is above zero.
            set
            {
                if (freeCounts == value)
                {
                    freeCounts = value;
                }
                else
                {
                    freeCounts = value;
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new SVFreeCountsResult());
                }
            }
        }
        /// <summary>
        /// 免费总次数
        /// </summary>
        private int totalFreeCounts;

        /// <summary>
        /// Unlike FreeCounts, this property raises no event when it is changed.
        /// </summary>
        public int TotalFreeCounts
        {
            get { return totalFreeCounts; }
            set { totalFreeCounts = value; }
        }
            public GDViewProperty()
        {
            // The assignment goes through the property, but UserName has no event.
            UserName = GameLogicTable.Instance.myInfo.NickName;
            // This raises SVUserScoreResult during construction unless the starting money is 0,
            // because the field begins at 0.
            UserMoney = GameLogicTable.Instance.myInfo.Money;
            // LogoID is cast to int because UserLogoIconByLogoId takes an int id.
            UserLogo = UserInterface.UserInfo.UserLogoIconByLogoId((int)GameLogicTable.Instance.myInfo.LogoID);
            // The fields start at 0, so on a new instance these zero assignments match the stored
            // value and raise no events.
            FrontPond = 0;
            CurrentPond = 0;
            Lines = 0;

            // This one does raise SVBetSingleRateResult, because its setter has no equality check.
            BetSingleRate = 0;
            BetTotalRate = 0;
            WinScore = 0;
            
            // awardTime starts as null, so this always differs and raises SVAwardTimeResult once
            // during construction.
            AwardTime = "00：00";
        }

    }
}
