/*
 * Holds RFB table data in a lazily created singleton. This covers chip values and limits,
 * countTime values, desk players' money changes, the player's money and chosen chip, the jackpot
 * value, the game state and the auto-bet flag. The copy methods replace a list's contents with a
 * received array. DestroySelf drops the instance, so the next Instance access starts with fresh
 * data.
 */
using System.Collections.Generic;

namespace RFB
{
    public class RFB_GameData
    {
        static RFB_GameData instance;
        public static RFB_GameData Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RFB_GameData();
                }
                return instance;
            }
        }

        public static bool IsAlive
        {
            // Checks for an instance without creating one, unlike Instance.
            get { return instance != null ? true : false; }
        }

        public List<long> chipValues = new List<long>();
        public List<long> chipLimit = new List<long>();
        public List<int> countTime = new List<int>();
        public List<long> deskPlayerMoneyChange = new List<long>();
        public long myCurrentMoney = 0,
            myMoneyChange = 0,
            chosenChipValue = 0,
            currentJackpotValue = 0;

        public GameState currentGameState;
        public bool AutoBet;

        public void CopyChipValues(long[] data)
        {
            CopyData(chipValues, data);
        }

        public void CopyChipLimit(long[] data)
        {
            CopyData(chipLimit, data);
        }

        public void CopyCountTime(int[] data)
        {
            CopyData(countTime, data);
        }

        public void CopyDeskPlayerMoneyChange(long[] data)
        {
            CopyData(deskPlayerMoneyChange, data);
        }

        void CopyData<T>(List<T> list, T[] data)
        {
            if (list == null)
            {
                list = new List<T>();
            }
            // Clear followed by AddRange leaves the list equal to data in order; for example,
            // [1,2] copied over with [5,6,7] becomes [5,6,7]. A null array makes AddRange throw
            // after the list has already been cleared.
            list.Clear();
            list.AddRange(data);
        }

        public static void DestroySelf()
        {
            if (instance != null)
            {
                instance.chipValues = null;
                instance.chipLimit = null;
                instance.countTime = null;
                instance.deskPlayerMoneyChange = null;
                instance = null;
            }
        }
    }
}
