/*
 * Runs the end-of-round result panel, and it is driven by activating its GameObject. OnEnable
 * resets the panel to zero scale and a transparent background, then starts a scale-and-fade
 * sequence. It then fills the winning-area panels from SystemControl's rotate result and the bet
 * and win labels from the finished result, and turns the fireworks on one second later. OnDisable
 * hides the fireworks and every area panel, so each opening starts from a clean state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Tools;
using DG.Tweening;
namespace Forest
{
    /// <summary>
    /// 显示游戏结果
    /// </summary>  
    public class DisplayResult : MonoBehaviour
    {
        /// <summary>
        /// Filled once in FindChild in hierarchy order; ShowResult pairs the i-th panel with the
        /// i-th winning-area byte.
        /// </summary>
        List<WinAreaManager> winAreas = new List<WinAreaManager>();//赢的区域
        Image DisplayBackground;
        GridLayoutGroup grid;
        Transform firwork;
        Text BetNumLable;
        Text WinNumLable;
        void Awake()
        {
            FindChild();
        }
        void FindChild()
        {
            firwork = transform.Find("firworks");
            Transform Result = transform.Find("DisplayPanel/Result");
            grid = Result.GetComponent<GridLayoutGroup>();
            DisplayBackground = gameObject.GetComponent<Image>();
            // includeInactive is true so panels already hidden by OnDisable are still collected.
            WinAreaManager[] KindPanels = Result.GetComponentsInChildren<WinAreaManager>(true);
            for (int i = 0; i < KindPanels.Length; i++)
            {
                winAreas.Add(KindPanels[i]);
            }
            Transform mBetNumLable = transform.Find("Info/BetNum/BETnum");
            BetNumLable = mBetNumLable.GetComponent<Text>();
            Transform mWinNumLable = transform.Find("Info/winNum/WINnum");
            WinNumLable = mWinNumLable.GetComponent<Text>();
        }
        public void ShowBetNum(long BetNum)
        {
            BetNumLable.text = BetNum.ToString();
        }
        public void ShowWinNum(long WinNum)
        {
            WinNumLable.text = WinNum.ToString();
            // Also mirrors the win amount into the bottom info panel.
            LableInfoManager.Instance.ShowWinChip(WinNum);
        }
        /// <summary>
        /// 当前局的游戏结果
        /// </summary>
        public void ShowResult()
        {
            //获得要显示胜利动物
            RotateResult currentResult = SystemControl.Instance.GetRotateResult();
            // On a missing result the method returns before any panel or label is changed, so the
            // panel keeps whatever ResetToBeginning and the tween left.
            if (currentResult == null)
            {
                HNLogger.ErrorInfoCPlusPlus("T_SC_Result is null", "DisplayResult", "ShowResult");
                return;
            }
            //获得本句胜利动物的下标
            byte[] winAreas = currentResult.bywinArea;
            byte showNum = currentResult.ByWinAreaNum;
            GameEndResult result = SystemControl.Instance.GetFinishedResult();
            if (result == null)
            {
                HNLogger.Log("T_SC_GameFinishResult is null", "DisplayResult", "ShowResult");
                return;
            }
            long WinNum = result.i64dWinMoney;
            long BettingScore = result.i64dNoteMoney;
            //转下标
            int ShowNum = Toolkit.Instance.ByteToInt(showNum);
            gameObject.SetActive(true);
            //得到实际下标 并 显示
            for (int i = 0; i < ShowNum; i++)
            {
                this.winAreas[i].gameObject.SetActive(true);
                byte index = winAreas[i];
                // Each panel receives the raw area byte and picks its own display from it.
                this.winAreas[i].ShowArea(index);
            }
            //开启
            grid.enabled = true;
            //显示下注额
            ShowBetNum(BettingScore);
            //显示赢得积分
            ShowWinNum(WinNum);
        }
        /// <summary>
        /// 播放结束音乐并显示结果界面
        /// </summary>
        public void ShowGameResult()
        {
            GameResource.Instance.PlayBackground("End");
            gameObject.SetActive(true);
        }
        /// <summary>
        /// Reset must come before the tween so it starts from zero scale and alpha 0; ShowResult
        /// then fills the content while it grows.
        /// </summary>
        void OnEnable()
        {
            ResetToBeginning();
            PlayTween();
            ShowResult();
            StartCoroutine(Wait());
        }
        private void ResetToBeginning()
        {
            transform.localScale = Vector3.zero;
            DisplayBackground.color = new Color(0, 0, 0, 0);
        }
        void PlayTween(float time = 1)
        {
            // Scale to 1.1 over time seconds, while the background alpha runs to 1 over three
            // times as long; Join runs both in parallel, so with the default 1 the scale ends at
            // 1s and the fade at 3s.
            Sequence s = DG.Tweening.DOTween.Sequence();
            Vector3 finalScale = new Vector3(1.1f, 1.1f, 1.1f);
            Tweener scaletween = transform.DOScale(finalScale, time);
            Tweener alphaTween = DOTween.ToAlpha(() => DisplayBackground.color, x => DisplayBackground.color = x, 1, time * 3)
                .SetEase(Ease.InQuart);
            s.Append(scaletween);
            s.Join(alphaTween);
        }
        IEnumerator Wait()
        {
            // The one-second wait matches the default scale duration.
            yield return new WaitForSeconds(1);
            firwork.gameObject.SetActive(true);
        }
        public void HideGameResult()
        {

        }
        void OnDisable()
        {
            firwork.gameObject.SetActive(false);
            ResetToBeginning();
            // Every panel is hidden, not only those just shown, so the next ShowResult shows
            // exactly the ones it activates.
            for (int i = 0; i < winAreas.Count; i++)
            {
                winAreas[i].gameObject.SetActive(false);
            }
        }
    }
}
