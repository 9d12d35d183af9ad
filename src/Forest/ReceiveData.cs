/*
 * Holds game-wide values received from the server as a singleton: timings, exchange settings, bet
 * and odds tables, and the 24-slot animal and colour layouts. Each keeps its default until a
 * setter overwrites it. Round results and game-end results are wrapped and queued in arrival order
 * by ReadGameResult and ReadFinishedResult, then taken out one at a time by the Pop methods. Odds
 * arrive in two steps: SetMulplying stores the server's table, and ReadLastMulplying later copies
 * it into CurrentMultiplying, which other code reads for display. SureBetAction and ShowGoldChange
 * pass packet fields straight on to UI singletons.
 */
using System;
using Tools;
namespace Forest
{
    public class ReceiveData : HNSingleton<ReceiveData>
    {
        /// <summary>
        /// 是否是超端
        /// </summary>
        public bool IsSuperClient = false;
        /// <summary>
        /// 库存
        /// </summary>
        public long StoreValue;
        /// <summary>
        /// 本期聊天力度
        /// </summary>
        public int DampingValue;
        /// <summary>
        /// 玩家当前身上的金币
        /// </summary>
        public long MyCurrentGold;
        /// <summary>
        /// 玩家当前身上的筹码
        /// </summary>
        public long MyCurrentChips;
        /// <summary>
        /// 下注倒计时时间长
        /// </summary>
        public int BetTimeCount = 20;
        /// <summary>
        /// 转盘画面转动的时间
        /// </summary>
        public float RotationTime = 8f;
        /// <summary>
        /// 注意看时间
        /// </summary>
        public float LookAtAnimalTime = 2f;
        /// <summary>
        /// 颜色盘移动到中央
        /// </summary>
        public float MoveToCenterTime = 2f;
        /// <summary>
        /// 转动动画时间
        /// </summary>
        public float ShowAinimation = 2f;
        /// <summary>
        /// 显示游戏类型
        /// </summary>
        public float ShowGameTypeTime = 5f;
        /// <summary>
        /// 显示结算界面时间
        /// </summary>
        public float ShowResultUITime = 10f;
        /// <summary>
        /// 送出彩金说出彩金数值时间
        /// </summary>
        public float ShowSendLightNumTime = 3f;
        /// <summary>
        /// 兑换比例 
        /// </summary>
        public int ExchangeRate = 10;
        /// <summary>
        /// 一次兑换筹码值上限
        /// </summary>
        public long ExchangeChipsUperLimit = 10000000;
        /// <summary>
        /// 单注值限制 大于此注的 增加获取值
        /// </summary>
        public int TheUerLineInBet = 1000;
        /// <summary>
        /// 最新赔率值
        /// </summary>
        public int[] CurrentMultiplying = new int[] { 2, 3, 5, 6, 8, 10, 13, 17, 20, 31, 35, 40 };
        /// <summary>
        /// 服务器发送的赔率
        /// </summary>
        public int[] LastestMultiplying = new int[] { 2, 3, 5, 6, 8, 10, 13, 17, 20, 31, 35, 40 };
        public int[] iNoteValue = new int[] { 100, 200, 300, 400, 500, 600 };
        public long[] OtherBet = new long[12];

        /// <summary>
        /// 基础画面类型排序
        /// </summary>
        public byte[] BaseAnimalOrder = new byte[]
        {
            7,6,4,1,2,3,8,
            3,1,2,3,4,5,4,
            2,3,4,1,6,1,3,
            4,1,2
        };
        /// <summary>
        /// Filled by RecordAnimalOrder, which snapshots CurruntAnimalOrder; both have ItemCount
        /// (24) slots.
        /// </summary>
        public byte[] LastAnimalOrder = new byte[Datacinfig.ItemCount];
        /// <summary>
        ///当前画面类型排序动物
        /// </summary>
        public byte[] CurruntAnimalOrder = new byte[Datacinfig.ItemCount];
        /// <summary>
        /// 颜色排序
        /// </summary>

        public byte[] ColorOrder = new byte[]
        {
            2,1,3,2,3,3,3,2,2,3,1,1,
            1,1,2,2,1,3,2,3,1,1,3,2
        };

        /// <summary>
        /// FIFO queues: each Read method appends one wrapped packet and each Pop method removes the
        /// oldest.
        /// </summary>
        private HNSafeQueue<RotateResult> GameResultQueue = new HNSafeQueue<RotateResult>();
        private HNSafeQueue<GameEndResult> FinishedResultQueue = new HNSafeQueue<GameEndResult>();


        /// <summary>
        /// 基础动物排序
        /// </summary>
        public void SetBaseAnimalOrder(byte[] BaseAnimalOrder)
        {
            HNLogger.Log("保存服务器 动物排列顺序:" + HNNetToolKit.Instance.Print(BaseAnimalOrder));

            // Copies exactly ItemCount (24) entries into the existing array, so a shorter source
            // makes Array.Copy throw ArgumentException and extra entries of a longer source are
            // ignored.
            Array.Copy(BaseAnimalOrder, this.BaseAnimalOrder, Datacinfig.ItemCount);
        }
        public void RecordAnimalOrder()
        {
            // Copies the whole current layout so the previous round's order stays available after
            // CurruntAnimalOrder changes.
            Array.Copy(CurruntAnimalOrder, LastAnimalOrder, CurruntAnimalOrder.Length);
        }
        /// <summary>
        /// 基础颜色排序
        /// </summary>
        public void SetColorOrder(byte[] ColorOrder)
        {
            HNLogger.Log("保存服务器 颜色排列顺序:" + HNNetToolKit.Instance.Print(ColorOrder));

            Array.Copy(ColorOrder, this.ColorOrder, Datacinfig.ItemCount);
        }

        /// <summary>
        /// 注值
        /// </summary>
        public void SetNoteValue(int[] iNoteValue)
        {
            // Counts are fixed here and in the odds setters: 6 note values and 12 odds, matching
            // the default array lengths; a shorter source throws.
            Array.Copy(iNoteValue, this.iNoteValue, 6);
        }
        /// <summary>
        /// 最新赔率 保存
        /// </summary>
        public void SetMulplying(int[] iMultiplying)
        {
            // Only the staged table changes here. Displayed odds stay the same until
            // ReadLastMulplying copies this table into CurrentMultiplying.
            Array.Copy(iMultiplying, LastestMultiplying, 12);
        }
        public void ReadLastMulplying()
        {
            Array.Copy(LastestMultiplying, CurrentMultiplying, 12);
        }

        /// <summary>
        /// 下注时间
        /// </summary>
        public void SetBetTime(int bettime)
        {
            BetTimeCount = bettime;
            HNLogger.Log("初始化下注时间:" + bettime);
        }
        /// <summary>
        /// 兑换比例 
        /// </summary>
        public void SetExchangeRate(int rate)
        {
            ExchangeRate = rate;
        }
        /// <summary>
        /// 一次兑换筹码上限
        /// </summary>
        public void SetExchangeChipsUperLimit(int exchangelimit)
        {
            // The int limit widens to long without loss.
            ExchangeChipsUperLimit = exchangelimit;
        }

        /// <summary>
        /// 单注筹码限制 大于此注的 获取提成 增加流水
        /// </summary>
        public void SetTheUerLineInBet(int betlimit)
        {
            TheUerLineInBet = betlimit;
        }

        /// <summary>
        /// 兑换筹码
        /// </summary>
        public long ExchangeForChip(long GoldNum)
        {
            long chips = 0;
            // Integer division drops the remainder: 25 gold at rate 10 gives 2 chips. A rate of 0
            // throws DivideByZeroException.
            chips = GoldNum / ExchangeRate;
            return chips;
        }
        /// <summary>
        /// 兑换金币
        /// </summary>
        public long ExchangeForGold(long chip)
        {
            long gold = 0;
            // Inverse of ExchangeForChip with no rounding: 2 chips at rate 10 give 20 gold, so a
            // round trip can lose the remainder gold.
            gold = chip * ExchangeRate;
            return gold;
        }

        /// <summary>
        /// 游戏类型
        /// </summary>
        public GameType GetGameType(byte setptype)
        {

            // Plain cast with no range check, so a byte outside GameType's defined values comes
            // back as that number.
            GameType type = (GameType)setptype;
            return type;

        }

        /// <summary>
        /// 清空记录的上期结果
        /// </summary>
        public void ClearResultQueue()
        {
            GameResultQueue.Clear();
        }
        /// <summary>
        /// 清空记录的游戏结束数据
        /// </summary>
        public void ClearFishedResultQueue()
        {
            FinishedResultQueue.Clear();
        }
        /// <summary>
        /// 保存结果
        /// </summary>
        public void ReadGameResult(T_SC_Result result)
        {
            RotateResult re = new RotateResult();
            // The packet is wrapped in a new RotateResult via its Clone method before queuing.
            re.Clone(result);
            GameResultQueue.Enqueue(re);
        }
        public bool haveGameResult()
        {
            return GameResultQueue.Count > 0;
        }
        /// <summary>
        /// 取出结果
        /// </summary>
        public RotateResult PopGameResult()
        {
            // Returns null instead of dequeuing when the queue is empty.
            if (haveGameResult())
            {
                return GameResultQueue.Dequeue();
            }
            return null;
        }
        public void ReadFinishedResult(T_SC_GameFinishResult result)
        {
            GameEndResult re = new GameEndResult();
            re.clone(result);
            FinishedResultQueue.Enqueue(re);
        }
        public bool haveFinishedResult()
        {
            return FinishedResultQueue.Count > 0;
        }
        /// <summary>
        /// 取出结果
        /// </summary>
        public GameEndResult PopGameFinishedResult()
        {
            // There is no emptiness check here, unlike PopGameResult, so call haveFinishedResult
            // first.
            return FinishedResultQueue.Dequeue();
        }
        public void DestroySelf()
        {
            // Only the two result queues are emptied; settings, tables and gold values keep their
            // current values.
            FinishedResultQueue.Clear();
            GameResultQueue.Clear();
        }
        /// <summary>
        /// 下注处理动作
        /// </summary>
        public void SureBetAction(T_SC_BetPackageResult eve)
        {
            Forest_LabelInfoManager.Instance.ShowChipNum(eve.iOwerRestBet);
            // The final element of iBetArea is shown as the all-bets total, and the full array,
            // that element included, goes to ShowBetNum.
            Forest_LabelInfoManager.Instance.ShowAllBets(eve.iBetArea[eve.iBetArea.Length - 1]);
            Forest_BetAnimal.Instance.ShowBetNum(eve.iBetArea);
        }

        /// <summary>
        /// 兑换成功的信息
        /// </summary>
        public void ShowGoldChange(T_CSC_Exchange_Result eve)
        {
            // Gold and chips both come from the exchange reply rather than being computed locally
            // with ExchangeRate.
            Forest_LabelInfoManager.Instance.ShowGoldNum(eve.CurruntGold);
            Forest_LabelInfoManager.Instance.ShowChipNum(eve.CurruntChip);
        }
    }
}
