using UnityEngine;
using UnityEngine.UI;

namespace WaterMargin
{
    /// <summary>
    /// 滚动控制: BeginTurn asks the server for a spin (82); the result (62) makes
    /// EventListenerCenter call Play; the reels run runTime seconds (StopTurn cuts it short) and
    /// then ShowResult shows the outcome.
    /// </summary>
    public class TurnControl : MonoBehaviour
    {
        public static TurnControl instance;
        //结果图标
        public Image[] resultImages;
        //滚动时间
        public float runTime = 2f;
        private bool isTurning;
        private float turnTime;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// 点击开始
        /// </summary>
        public void BeginTurn()
        {
            if (isTurning || GameConfig.Instance.GameState == GameConfig.State.BeforeTurn)
            {
                return;
            }
            if (GameConfig.Instance.iMoney < GameConfig.Instance.BetNum)
            {
                PopMessageView.Instance.ShowPopMessage("金币不足,请返回大厅充值!");
                return;
            }
            MarginAudioManager.PlayAudioClip(GameConfig.AudioType.Click);
            GameConfig.Instance.GameState = GameConfig.State.BeforeTurn;
            GameConfig.Instance.changeState = false;
            GameLogicTable.Instance.SendData((uint)SUB_C_MESSAGE.SUB_C_START_ROLL);
        }

        /// <summary>
        /// 开始滚动(结果已到)
        /// </summary>
        public void Play()
        {
            isTurning = true;
            turnTime = 0;
            GameConfig.Instance.GameState = GameConfig.State.Turning;
            GameConfig.Instance.changeState = false;
            MarginAudioManager.PlayAudioClip(GameConfig.AudioType.Paodeng);
            ButtonUIManager.SetButtonState(GameUI.Instance.buttonUiInfo, false);
        }

        /// <summary>
        /// 点击停止: the reels stop on the next frame.
        /// </summary>
        public void StopTurn()
        {
            if (isTurning)
            {
                turnTime = runTime;
            }
        }

        /// <summary>
        /// 重置滚动: stops the reels without showing a result and lets the idle animation run.
        /// </summary>
        public void ResetTurnItem()
        {
            isTurning = false;
            turnTime = 0;
            for (int i = 0; i < resultImages.Length; i++)
            {
                resultImages[i].GetComponent<Animator>().enabled = true;
            }
        }

        void Update()
        {
            if (!isTurning)
            {
                return;
            }
            turnTime += Time.deltaTime;
            if (turnTime >= runTime)
            {
                isTurning = false;
                ButtonUIManager.SetButtonState(GameUI.Instance.buttonUiInfo, true);
                ShowResult.instance.Show();
            }
        }
    }
}
