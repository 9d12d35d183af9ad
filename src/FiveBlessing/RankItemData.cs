/*
 * Plain holder for one player's name, money, logo ID, user ID and time.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using FiveBlessing;

namespace FiveBlessing
{
    public class RankItemData
    {
        public string name;
        public long money;
        public int logoID;
        public int userID;
        public long time;
    }
}
