/*
 * Plain data holder for one desk player's slot index, user id and money figures.
 */
using UnityEngine;

namespace RALNEVO
{
    public class deskUserInfo
    {
        public int index;
        public int userID;
        public long currentMoney;
        public long changeMoney;
        public long afterBetMoney;
    }
}
