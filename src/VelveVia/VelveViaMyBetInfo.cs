/*
 * A plain holder for eleven own-bet totals, one for each index from 0 to 10, matching the eleven
 * bet areas used elsewhere. It has no logic: each property reads or writes its backing field
 * directly, and every total starts at 0.
 */
using UnityEngine;

namespace VelveVia
{
    public class VelveViaMyBetInfo
    {
        /// <summary>
        /// Each field backs the TotalBet property with the same number, and nothing else touches
        /// it.
        /// </summary>
        private long totalBet0;
        private long totalBet1;
        private long totalBet2;
        private long totalBet3;
        private long totalBet4;
        private long totalBet5;
        private long totalBet6;
        private long totalBet7;
        private long totalBet8;
        private long totalBet9;
        private long totalBet10;


        public long TotalBet0
        {
            get { return totalBet0; }
            set { totalBet0 = value; }
        }
        public long TotalBet1
        {
            get { return totalBet1; }
            set { totalBet1 = value; }
        }
        public long TotalBet2
        {
            get { return totalBet2; }
            set { totalBet2 = value; }
        }
        public long TotalBet3
        {
            get { return totalBet3; }
            set { totalBet3 = value; }
        }
        public long TotalBet4
        {
            get { return totalBet4; }
            set { totalBet4 = value; }
        }
        public long TotalBet5
        {
            get { return totalBet5; }
            set { totalBet5 = value; }
        }
        public long TotalBet6
        {
            get { return totalBet6; }
            set { totalBet6 = value; }
        }
        public long TotalBet7
        {
            get { return totalBet7; }
            set { totalBet7 = value; }
        }
        public long TotalBet8
        {
            get { return totalBet8; }
            set { totalBet8 = value; }
        }
        public long TotalBet9
        {
            get { return totalBet9; }
            set { totalBet9 = value; }
        }
        public long TotalBet10
        {
            get { return totalBet10; }
            set { totalBet10 = value; }
        }
    }
}
