/*
 * String keys for the RFB desk seats: the big-rich and lucky-star seats, three left and three
 * right player slots, and the local player.
 */
using DG.Tweening;
using EventHandleModel;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class DeskName
    {
        public const string bigRich = "rich";
        public const string luckyStar = "luck";
        /// <summary>
        /// Left and right slots are numbered 0 to 2, so each side holds three players.
        /// </summary>
        public const string leftPlayer0 = "leftPlayer0";
        public const string leftPlayer1 = "leftPlayer1";
        public const string leftPlayer2 = "leftPlayer2";

        public const string rightPlayer0 = "rightPlayer0";
        public const string rightPlayer1 = "rightPlayer1";
        public const string rightPlayer2 = "rightPlayer2";
        public const string myInfo = "me";
    }
}
