/*
 * Holds the player limit of 180 for this game.
 */
using JMGame;
using MoreWealthMoreLuck;
using UnityEngine;

namespace MoreWealthMoreLuck
{
    public struct GameConst
    {
        public const int PlayerCount = 180;
    }
}
