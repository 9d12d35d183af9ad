using UnityEngine;

namespace WaterMargin
{
    /// <summary>
    /// 结果显示: puts the result icons on the reels; a win waits for the player to take it (85)
    /// or double it (84), auto play takes it; Finished ends the round after the win panel.
    /// </summary>
    public class ShowResult : MonoBehaviour
    {
        public static ShowResult instance;
        //图标, 按图标ID
        public Sprite[] typeSprites;
        //得分/比倍按钮, 有赢分时显示
        public GameObject getOrBigSmall;

        void Awake()
        {
            instance = this;
        }

        public void SetResultSprite()
        {
            for (int i = 0; i < TurnControl.instance.resultImages.Length; i++)
            {
                TurnControl.instance.resultImages[i].sprite = typeSprites[GameConfig.Instance.iTypeImgid[i]];
            }
        }

        /// <summary>
        /// 滚动停止后显示结果
        /// </summary>
        public void Show()
        {
            GameConfig.Instance.GameState = GameConfig.State.ShowResult;
            GameConfig.Instance.changeState = false;
            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 3, GameConfig.Instance.iWinMoney);
            if (GameConfig.Instance.iWinMoney > 0)
            {
                MarginAudioManager.PlayAudioClip(GameConfig.AudioType.Win);
                GameConfig.Instance.GameState = GameConfig.State.BeforeBigOrSmall;
                GameConfig.Instance.changeState = false;
                if (GameConfig.Instance.IsAuto)
                {
                    ButtonUIManager.GetWinMoneyBtnFun();
                }
                else
                {
                    getOrBigSmall.SetActive(true);
                }
            }
            else
            {
                MarginAudioManager.PlayAudioClip(GameConfig.AudioType.Lose);
                Finished();
            }
        }

        /// <summary>
        /// 本局结束: auto play spins again.
        /// </summary>
        public void Finished()
        {
            getOrBigSmall.SetActive(false);
            if (BigOrSmallControl.instance != null)
            {
                BigOrSmallControl.instance.HideSelf();
            }
            if (GameConfig.Instance.IsAuto)
            {
                GameConfig.Instance.GameState = GameConfig.State.Finish;
                TurnControl.instance.BeginTurn();
            }
            else
            {
                ButtonUIManager.IfAutoOn(GameUI.Instance.buttonUiInfo);
            }
        }

        /// <summary>
        /// 得分按钮
        /// </summary>
        public void GetWinMoneyBtnFun()
        {
            ButtonUIManager.GetWinMoneyBtnFun();
        }

        /// <summary>
        /// 比倍按钮
        /// </summary>
        public void BigSmallBtnFun()
        {
            ButtonUIManager.BigSmallBtnFun();
        }
    }
}
