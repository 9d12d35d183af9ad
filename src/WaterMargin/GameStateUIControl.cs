/*
 * Holds the game buttons assigned in the inspector and sets their interactable flags for each game
 * phase. Awake publishes the component through the static instance so GameStateControl can call
 * it. Each ChangeTo method sets a fixed group of buttons and, except ChangeToXiaFen, sets
 * GameConfig.changeState to true so the per-frame state check stops repeating it. Buttons a method
 * does not touch keep whatever the previous phase left.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WaterMargin
{
    public class GameStateUIControl : MonoBehaviour
    {
        public static GameStateUIControl instance;
        public Button BeginButton; // 开始
        public Button StopButton; // 停止
        public Button BigOrSmallButton; // 大小
        public Button AutoButton; // Auto 自动开始
        public Button HandButton; // Hand 手动开始（与Auto互菜）
        public Button GetMoneyButton; // 取得奖励
        public Button BetButton; // Bet 加减注额
        public Button ShangFenButton; // +
        public Button XiaFenButton; // -

        void Awake()
        {
            // Each Awake overwrites the static reference, so the last component to wake is the one
            // used; callers running before any Awake see null.
            instance = this;
        }

        public void ChangeToBeginWait()
        {
            BeginButton.interactable = false;
            BigOrSmallButton.interactable = false;
            StopButton.interactable = false;
            AutoButton.interactable = false;
            HandButton.interactable = false;
            GetMoneyButton.interactable = false;
            ShangFenButton.interactable = false;
            XiaFenButton.interactable = false;
            // While waiting to begin, only the bet button stays usable.
            BetButton.interactable = true;
            GameConfig.Instance.changeState = true;
        }

        public void ChangeToWait()
        {
            BeginButton.interactable = false;
            BigOrSmallButton.interactable = false;
            StopButton.interactable = false;
            AutoButton.interactable = false;
            HandButton.interactable = false;
            GetMoneyButton.interactable = false;
            ShangFenButton.interactable = true;
            XiaFenButton.interactable = false;
            BetButton.interactable = true;
            GameConfig.Instance.changeState = true;
        }

        /// <summary>
        /// Only three buttons are set here; Begin, Stop, Auto and the rest keep their previous
        /// flags.
        /// </summary>
        public void ChangeToBet()
        {
            ShangFenButton.interactable = true;
            BetButton.interactable = true;
            BigOrSmallButton.interactable = false;
            GameConfig.Instance.changeState = true;
        }

        public void ChangeToMarquee()
        {
            BeginButton.interactable = false;
            StopButton.interactable = true;
            BigOrSmallButton.interactable = false;
            GetMoneyButton.interactable = false;
            AutoButton.interactable = false;
            HandButton.interactable = true;
            BetButton.interactable = false;
            // During the spin ShangFen stays enabled while Bet and XiaFen are disabled.
            ShangFenButton.interactable = true;
            XiaFenButton.interactable = false;
            GameConfig.Instance.changeState = true;
        }

        public void ChangeToResult()
        {
            BeginButton.interactable = false;
            StopButton.interactable = false;
            BetButton.interactable = false;
            GetMoneyButton.interactable = false;
            AutoButton.interactable = false;
            BigOrSmallButton.interactable = false;
            GameConfig.Instance.changeState = true;
        }

        public void ChangeToBigOrSmall()
        {
            BigOrSmallButton.interactable = true;
            // Big-or-small is enabled only in manual play; in auto mode it is switched off again
            // right away.
            if (GameConfig.Instance.IsAuto)
            {  
                BigOrSmallButton.interactable = false;
            }
            GetMoneyButton.interactable = true;
            AutoButton.interactable = true;
            HandButton.interactable = true;
            BeginButton.interactable = false;
            BetButton.interactable = false;
            GameConfig.Instance.changeState = true;
        }

        public void ChangeToFinish()
        {
            // Finish re-enables the start, auto and bet controls and closes the double-up and
            // collect buttons.
            XiaFenButton.interactable = true;
            BetButton.interactable = true;
            AutoButton.interactable = true;
            HandButton.interactable = true;
            BeginButton.interactable = true;
            BigOrSmallButton.interactable = false;
            GetMoneyButton.interactable = false;
            GameConfig.Instance.changeState = true;
        }

        /// <summary>
        /// Unlike the other layouts this one leaves changeState as it is, so a pending per-frame
        /// refresh can still overwrite these flags.
        /// </summary>
        public void ChangeToXiaFen()
        {
            BeginButton.interactable = false;
            BigOrSmallButton.interactable = false;
            StopButton.interactable = false;
            AutoButton.interactable = false;
            HandButton.interactable = false;
            GetMoneyButton.interactable = false;
            ShangFenButton.interactable = true;
            XiaFenButton.interactable = false;
            BetButton.interactable = false;
        }
    }
}
