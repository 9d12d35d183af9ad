/*
 * Provides keyboard debug helpers. Each call checks this frame's key presses and writes straight
 * into RFB_GameData, logging each change as an error so it stands out in the console.
 */
using UnityEngine;

namespace RFB
{
    /// <summary>
    /// 测试代码
    /// </summary>
    public static class TestCode
    {
        /// <summary>
        /// 测试当前游戏状态的切换
        /// </summary>
        public static void SwitchState()
        {
            // Z, X, C, V and B set the phase to Free, Bet, Deing, Settle and Jackpot in turn.
            // Several keys pressed in one frame apply in that order, so the last one wins.
            if (Input.GetKeyDown(KeyCode.Z))
            {
                RFB_GameData.Instance.currentGameState = GameState.Free;
                Debug.LogError("state free-----");
            }
            if (Input.GetKeyDown(KeyCode.X))
            {
                RFB_GameData.Instance.currentGameState = GameState.Bet;
                Debug.LogError("state bet-----");
            }
            if (Input.GetKeyDown(KeyCode.C))
            {
                RFB_GameData.Instance.currentGameState = GameState.Deing;
                Debug.LogError("state deing-----");
            }
            if (Input.GetKeyDown(KeyCode.V))
            {
                RFB_GameData.Instance.currentGameState = GameState.Settle;
                Debug.LogError("state settle-----");
            }
            if (Input.GetKeyDown(KeyCode.B))
            {
                RFB_GameData.Instance.currentGameState = GameState.Jackpot;
                Debug.LogError("state jackpot-----");
            }
        }

        public static void AssignCountTime()
        {
            if (Input.GetKeyDown(KeyCode.S))
            {
                // Pressing S replaces the count times with five fixed values.
                int[] time = { 5, 6, 7, 8, 9 };
                RFB_GameData.Instance.CopyCountTime(time);
                Debug.LogError("press s-----");
            }
        }
    }
}
