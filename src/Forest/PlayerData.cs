/*
 * Keeps the local player's gold, chips and bets as a singleton. Bets accumulate in a 13-slot array
 * whose last slot is the total, and each AddBet sends the whole package to the server with
 * ASS_XIAZHU. Chip changes set the Datacinfig exchange flag, and the bet helpers refund or charge
 * chips from that total.
 */
using System;
using UnityEngine;
using Tools;
namespace Forest
{
	public class PlayerData:HNSingleton<PlayerData>
	{
        private PlayerData()
        {
            bet = new T_CS_BetPackage();
            bet.init();
            // T_CS_BetPackage is a struct, so this copies the reference to iBetArea: bet and
            // LastBet share one array until bet is replaced.
            LastBet = bet;
            BetResult = new T_SC_BetPackageResult();
            BetResult.init();
        }
        private long Gold;
        private long chip;
        public string nickname = "player_one";
        public T_CS_BetPackage bet;
        public T_CS_BetPackage LastBet;
        public T_SC_BetPackageResult BetResult;
        public T_SC_GameFinishResult GameResult;
        public byte desk;
        public long GetGold() {
            return Gold;
        }
        public void SetGold(long gold) {
            Gold = gold;
        }
        public long GetChip() {
            return chip;
        }
        /// <summary>
        /// Every chip change sets IsExchangeingChips, including AddChip and refunds.
        /// </summary>
        public void SetChip(long chip) {
            this.chip = chip;
            Datacinfig.Instance.IsExchangeingChips = true;
        }

        public void AddChip(long AddChipNum) {
            long old = GetChip();
            old += AddChipNum;
            SetChip(old);
        }

        /// <summary>
        /// Only checks the balance and shows a message when it is short; it does not deduct
        /// anything.
        /// </summary>
        public bool CostChip(long cost) {
            long balance = GetChip();
            if (balance < cost) {
                PopMessageView.Instance.ShowPopMessage("您的筹码不足！请兑换筹码再试！");
                return false;
            }
            return true;
        }
        /// <summary>
        /// 添加金币
        /// </summary>
        /// <param name="AddGoldNum"></param>
        public void AddGold(long AddGoldNum){
            long old = GetGold();
            old += AddGoldNum;
            SetGold(old);
        }
        /// <summary>
        /// 消费金币
        /// </summary>
        /// <param name="cost"></param>
        public bool CostGold(long cost){
            // A cost equal to the balance succeeds and leaves zero.
            long balance = GetGold();
            if (balance < cost)
            {
                return false;
            }
            else {
                balance -= cost;
                SetGold(balance);
                return true;
            }
        }

        public void AddBet(int areaindex,int betnum) {
            bet.iBetArea[areaindex] += betnum;
            //plus summary at the last place
            bet.iBetArea[bet.iBetArea.Length - 1] += betnum;           
            SubmitBet();
        }
        public int GetBetNum(int areaindex)
        {
            return bet.iBetArea[areaindex];
        }
        public int GetAllBetNum() {
            int leng = bet.iBetArea.Length;
            return bet.iBetArea[leng-1];
        }

        public void SetBetResult(T_SC_BetPackageResult resultData) {
            this.BetResult = resultData;
        }

        public void ClearBetResult() {
            BetResult.init();
        }

        public void SetGameResult(T_SC_GameFinishResult data) {
            GameResult = data;
        }

        public void ClearGameResult() {
            GameResult = new T_SC_GameFinishResult();
        }
        /// <summary>
        /// 取消此次下注
        /// </summary>
        public void CleanBet() {
            // Refunds the current total to chips before clearing; nothing is sent to the server.
            int allbetnum = GetAllBetNum();
            AddChip(allbetnum);
            bet = new T_CS_BetPackage();
            bet.init();
        }
        public void SubmitBet() {
            GameLogicTable.Instance.SendData(ProtocolDefine.ASS_XIAZHU, bet);
        }

        public void ResetBetData() {
            LastBet = bet;
            bet = new T_CS_BetPackage();
            bet.init();
        }

        /// <summary>
        /// Refunds the current total, switches to the last bet and charges its total. With 100
        /// chips, a current total of 30 and a last total of 50, chips go to 130 and then 80. With a
        /// last total of 200, the message shows and the bet is emptied, leaving 130 chips.
        /// </summary>
        public void UseLastBet() {
            long allbetnum = GetAllBetNum();
            AddChip(allbetnum);
            bet = LastBet;
            int betnum = GetAllBetNum();
            if (!CostChip(betnum))
            {
                bet = new T_CS_BetPackage();
                bet.init();
            }
            else
            {
                AddChip(-betnum);
            }
        }

        public void SetBetData(int[] note) {
            // Copies note.Length values into the 13-slot array, so a longer note makes Array.Copy
            // throw.
            Array.Copy(note,bet.iBetArea,note.Length);
        }

        /// <summary>
        /// Clears chips and bets but leaves Gold untouched.
        /// </summary>
        public void DestroySelf() {
            chip = 0;
            bet = new T_CS_BetPackage();
            bet.init();
            LastBet = bet;

        }

	}
}
