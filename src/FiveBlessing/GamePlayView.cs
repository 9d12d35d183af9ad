/*
 * Runs one spin of a five-column, three-row slot board. StartGame resets the board from the shared
 * GameConfig singleton and starts every TurnItemControl. Each column's result strip then tweens
 * from StartY to EndY through NormalShowLineResult or QuickShowResult, and the column 4 callback
 * calls ShowResult. ShowResult picks the ending from GameConfig: win highlights, the WinPanel, or
 * marking the round FINISHED and, in auto mode, requesting the next spin. Win highlights reuse
 * pooled spine objects per symbol id, and StartGame hides them again before the next spin.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FiveBlessing
{
    public class GamePlayView : ViewBase
    {
        Transform startY;
        Transform endY;
        /// <summary>
        /// Replaced in BindGameObject by every TurnItemControl found under this view, so its length
        /// is whatever the hierarchy holds, not 20.
        /// </summary>
        TurnItemControl[] turnItemControl = new TurnItemControl[20];

        /// <summary>
        /// Cell images in row-major order, five per row: cell index = row * 5 + column, so row 1,
        /// column 2 is 7. iTypeImgid and iHitImg use the same indexing.
        /// </summary>
        public Image[] resultImage;

        /// <summary>
        /// Win line overlays Winline/Line1 to Line25. Slot i holds Line(i+1) and stays null if that
        /// child is missing, which is why every use checks for null.
        /// </summary>
        Transform[] Lines = new Transform[25];

        /// <summary>
        /// The five column strips Mask/Line0 to Line4, moved between the StartY and EndY markers.
        /// </summary>
        Transform[] resultLine = new Transform[5];
        /// <summary>
        /// Pool parents list8 to list18. Slot k serves symbol id k + 8, so id 11 uses slot 3 and id
        /// 18 uses slot 10.
        /// </summary>
        Transform[] SpineList = new Transform[11];
        public GameObject[] SpineTemp = new GameObject[11];
        /// <summary>
        /// Per slot, how many pooled spines this spin has handed out; also the index of the next
        /// child to reuse.
        /// </summary>
        private int[] SpineCount = new int[11];
        /// <summary>
        /// Per column, whether an id-11 cell was found there with an unbroken chain back to column
        /// 0.
        /// </summary>
        private bool[] LineScatter = new bool[5];
        /// <summary>
        /// Every spine shown this spin, so StartGame can hide them all before the next one.
        /// </summary>
        private List<GameObject> usedSpineList = new List<GameObject>();
        private FiveBlessingGameView _Mianview;
        private FiveBlessingGameContent _MainContent;
        public GamePlayView()
        {
        }
        protected override void Awake()
        {
            base.Awake();
        }
        protected override void BindGameObject()
        {
            base.BindGameObject();
            turnItemControl = transform.GetComponentsInChildren<TurnItemControl>();

            Transform TransformMask = Bind<Transform>(transform.FindChild("ResultGroup/Mask"));
            startY = Bind<Transform>(TransformMask.FindChild("StartY"));
            endY = Bind<Transform>(TransformMask.FindChild("EndY"));

            for (int i = 0; i < SpineList.Length; i++)
            {
                // The i + 8 offset ties each slot to its symbol id; SpineTemp gets the matching
                // template, which is cloned when a pool runs out.
                SpineList[i] = Bind<Transform>(transform.FindChild("Spine/SpineList/list" + (i + 8)));
                SpineTemp[i] = Bind<Transform>(transform.FindChild("Spine/SpinePrefab/Spine" + (i + 8))).gameObject;
            }

            for (int i = 0; i < resultLine.Length; i++)
            {
                resultLine[i] = Bind<Transform>(TransformMask.FindChild("Line" + i));
            }
            for (int i = 0; i < Lines.Length; i++)
            {
                Lines[i] = transform.FindChild("Winline/Line" + (i + 1));
            }
        }
        /// <summary>
        /// Resets all per-spin state first: counters, win lines, pooled spines, strip positions and
        /// cell sprites. Only then does it set GameState to PLAYING and start every
        /// TurnItemControl, so the reels move over a clean board.
        /// </summary>
        void StartGame()
        {
            FiveBlessingLocalResourcese.Instance.PlayStart();
            //隐藏累计旋转次数
            if (Tools.HNSingleton<GameConfig>.Instance.iFreeGames >= 0)
            {
                FiveBlessingGameController.Instance.GetViewPage<BetView>(PageEnum.BetView).HideRate();
            }
            RateCount = 0;
            for (int i = 0; i < SpineCount.Length; i++)
            {
                SpineCount[i] = 0;
            }

            for (int i = 0; i < Lines.Length; i++)
            {
                if (Lines[i] != null)
                {
                    Lines[i].gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < usedSpineList.Count; i++)
            {
                usedSpineList[i].SetActive(false);
            }
            usedSpineList.Clear();
            Tools.HNSingleton<GameConfig>.Instance.GameState = (int)GameConfig.FiveBlessingState.PLAYING;
            Tools.HNSingleton<GameConfig>.Instance.changeState = false;
            for (int i = 0; i < resultLine.Length; i++)
            {
                resultLine[i].localPosition = new Vector3(0, startY.localPosition.y, 0);
                LineScatter[i] = false;
            }
            for (int i = 0; i < resultImage.Length; i++)
            {
                // While iScrollMode is 1, cells with id 6 show sprite 18 instead; other ids index
                // FiveBlessingSprites directly.
                if (Tools.HNSingleton<GameConfig>.Instance.iTypeImgid[i] == 6 && Tools.HNSingleton<GameConfig>.Instance.iScrollMode == 1)
                {
                    resultImage[i].sprite = FiveBlessingLocalResourcese.Instance.FiveBlessingSprites[18];
                }
                else
                {
                    resultImage[i].sprite = FiveBlessingLocalResourcese.Instance.FiveBlessingSprites[Tools.HNSingleton<GameConfig>.Instance.iTypeImgid[i]];
                }
                // Undoes any 1.2 pulse left over from NormalWinAnimation.
                resultImage[i].transform.localScale = Vector3.one;
            }
            for (int i = 0; i < turnItemControl.Length; i++)
            {
                turnItemControl[i].StartMoving();
            }
        }
        /// <summary>
        /// Re-enables the main view's buttons and asks every TurnItemControl to stop.
        /// </summary>
        public void StopTurn()
        {
            _Mianview.SetButton(true);

            for (int i = 0; i < turnItemControl.Length; i++)
            {
                turnItemControl[i].StopMoveing();
            }
        }
        protected override void Init()
        {
            base.Init();
        }
        int lineIndex = 0;
        int RateCount = 0;
        /// <summary>
        /// Lands column LineIndex (0 to 4) and, once the 0.5 s tween ends, checks its three cells
        /// for id 11. Column 0 always counts; column k counts only if LineScatter[k-1] is set. So
        /// ids 11 in columns 0, 1 and 3 animate only in 0 and 1, because column 2 breaks the chain.
        /// This relies on columns finishing in order from 0 to 4.
        /// </summary>
        public void NormalShowLineResult(int LineIndex)
        {
            _Mianview.SetButton(true);
            resultLine[LineIndex].DOLocalMoveY(endY.localPosition.y, 0.5f).SetEase(Ease.OutQuart).OnComplete(delegate
            {
                for (int i = 0; i < 3; i++)
                {
                    // i * 5 + LineIndex walks down the column: for column 2 the cells are 2, 7 and
                    // 12.
                    if (Tools.HNSingleton<GameConfig>.Instance.iTypeImgid[i * 5 + LineIndex] == 11)
                    {
                        Vector3 pos = Vector3.zero;
                        pos = resultImage[i * 5 + LineIndex].transform.position;
                        if (LineIndex == 0)
                        {
                            LineScatter[0] = true;
                            SpecialWinAnimation(pos);
                            FiveBlessingLocalResourcese.Instance.PlayScatter(0);
                        }
                        else
                        {
                            if (LineScatter[LineIndex - 1])
                            {
                                FiveBlessingLocalResourcese.Instance.PlayScatter(LineIndex);
                                LineScatter[LineIndex] = true;
                                SpecialWinAnimation(pos);
                            }
                        }
                    }
                }
                if (LineIndex == 4)
                {
                    ShowResult();
                }
            });
        }
        /// <summary>
        /// Lands all five columns at once with no id-11 checks. index is a per-iteration copy, so
        /// each callback sees its own column and only column 4's callback calls ShowResult.
        /// </summary>
        public void QuickShowResult()
        {
            for (int i = 0; i < resultLine.Length; i++)
            {
                lineIndex = i;
                int index = i;
                resultLine[i].DOLocalMoveY(endY.localPosition.y, 0.5f).SetEase(Ease.OutQuart).OnComplete(delegate
                {
                    if (index == 4)
                    {
                        ShowResult();
                    }
                });
            }
        }
        /// <summary>
        /// Sets GameState to RESULT and chooses one ending. Any iWinMoney or iWinPond starts
        /// NormalWinAnimation. Otherwise, when iScrollMode is 1, iNextScrollMode is 0 and
        /// iTotalWinMoney is positive, the WinPanel opens directly. In every other case the round
        /// is FINISHED and, if IsAuto is set, RequstGameBgein(0, 0) asks for the next spin.
        /// </summary>
        private void ShowResult()
        {
            Tools.HNSingleton<GameConfig>.Instance.GameState = (int)GameConfig.FiveBlessingState.RESULT;
            Tools.HNSingleton<GameConfig>.Instance.changeState = false;
            _Mianview.SetButton(true);
            if (Tools.HNSingleton<GameConfig>.Instance.iScrollMode == 1)
            {
                // In iScrollMode 1, the total and per-user free-game counts are copied from
                // GameConfig before the ending is chosen.
                Tools.HNSingleton<GameConfig>.Instance.iTotalFreeGames = Tools.HNSingleton<GameConfig>.Instance.iNextTotalFreeGames;
                _MainContent._userInfo._freeTime = Tools.HNSingleton<GameConfig>.Instance.iFreeGames;
            }
            if ((Tools.HNSingleton<GameConfig>.Instance.iWinMoney > 0) || (Tools.HNSingleton<GameConfig>.Instance.iWinPond > 0))
            {
                NormalWinAnimation();
            }
            else if ((Tools.HNSingleton<GameConfig>.Instance.iScrollMode == 1) && (Tools.HNSingleton<GameConfig>.Instance.iNextScrollMode == 0) && (Tools.HNSingleton<GameConfig>.Instance.iTotalWinMoney > 0))
            {
                WinPanel winpanelview = FiveBlessingGameController.Instance.GetViewPage<WinPanel>(PageEnum.WinPanel);
                winpanelview.ShowPanel();
            }
            else
            {
                Tools.HNSingleton<GameConfig>.Instance.GameState = (int)GameConfig.FiveBlessingState.FINISHED;
                Tools.HNSingleton<GameConfig>.Instance.changeState = false;
                if (Tools.HNSingleton<GameConfig>.Instance.IsAuto)
                {
                    _MainContent.RequstGameBgein( 0, 0);
                }
            }
        }
        /// <summary>
        /// Shows every win line flagged 1 in iEndLines and highlights every cell flagged 1 in
        /// iHitImg. After 1 s, SetResultLineBack resets the strips and opens the WinPanel.
        /// </summary>
        public void NormalWinAnimation()
        {
            //显示累计旋转次数
            if ((Tools.HNSingleton<GameConfig>.Instance.iFreeGames >= 0) && (Tools.HNSingleton<GameConfig>.Instance.TypeImgOdds > 0))
            {
                FiveBlessingGameController.Instance.GetViewPage<BetView>(PageEnum.BetView).ShowRate();
            }
            FiveBlessingLocalResourcese.Instance.PlayLine();
            for (int i = 0; i < Tools.HNSingleton<GameConfig>.Instance.iEndLines.Length; i++)
            {
                if (Tools.HNSingleton<GameConfig>.Instance.iEndLines[i] == 1)
                {
                    if (Lines[i] != null)
                    {
                        Lines[i].gameObject.SetActive(true);
                    }
                }
            }
            for (int i = 0; i < Tools.HNSingleton<GameConfig>.Instance.iHitImg.Length; i++)
            {
                if (Tools.HNSingleton<GameConfig>.Instance.iHitImg[i] == 1)
                {
                    int num = Tools.HNSingleton<GameConfig>.Instance.iTypeImgid[i];
                    // Same id 6 to 18 swap as StartGame, so these cells use spine slot 10.
                    if (num == 6 && Tools.HNSingleton<GameConfig>.Instance.iScrollMode == 1)
                    {
                        num = 18;
                    }
                    // Ids above 7 play a pooled spine at the cell; lower ids only pulse their
                    // image.
                    if (num > 7)
                    {
                        // Pool reuse: once SpineCount has passed the last existing child, a new
                        // clone is made and stays under the parent for later spins. With 2
                        // children, the first two hits reuse children 0 and 1 and the third
                        // clones.
                        if (SpineCount[num - 8] > (SpineList[num - 8].childCount - 1))
                        {
                            GameObject go = ItemSpineAnimation.GetInstance(SpineList[num - 8], SpineTemp[num - 8], resultImage[i].transform.position, num, false);
                            SpineCount[num - 8]++;
                            usedSpineList.Add(go);
                        }
                        else
                        {
                            Transform go = SpineList[num - 8].GetChild(SpineCount[num - 8]);
                            go.gameObject.SetActive(true);
                            ItemSpineAnimation item = go.GetComponent<ItemSpineAnimation>();
                            item.SetData(resultImage[i].transform.position, num, false);
                            SpineCount[num - 8]++;
                            usedSpineList.Add(go.gameObject);
                        }
                    }
                    else
                    {
                        // Four 0.5 s yoyo loops take 2 s and, being an even count, end back at
                        // scale 1.
                        resultImage[i].transform.DOScale(1.2f, 0.5f).SetLoops(4, LoopType.Yoyo);
                    }
                }
            }
            // Invoke finds the method by its name string, so renaming SetResultLineBack must also
            // update this string.
            Invoke("SetResultLineBack", 1f);
        }
        /// <summary>
        /// Plays the id-11 spine from slot 3 at pos, using the same reuse-or-clone rule as
        /// NormalWinAnimation.
        /// </summary>
        public void SpecialWinAnimation(Vector3 pos)
        {
            if (SpineCount[3] > (SpineList[3].childCount - 1))
            {
                GameObject go = ItemSpineAnimation.GetInstance(SpineList[3], SpineTemp[3], pos, 11, false);
                SpineCount[3]++;
                usedSpineList.Add(go);
            }
            else
            {
                Transform go = SpineList[3].GetChild(SpineCount[3]);
                go.gameObject.SetActive(true);
                ItemSpineAnimation item = go.GetComponent<ItemSpineAnimation>();
                item.SetData(pos, 11, false);
                SpineCount[3]++;
                usedSpineList.Add(go.gameObject);
            }
        }
        /// <summary>
        /// Returns the strips to StartY, reactivates every TurnItemControl and opens the WinPanel.
        /// </summary>
        void SetResultLineBack()
        {
            for (int i = 0; i < resultLine.Length; i++)
            {
                resultLine[i].localPosition = new Vector3(0, startY.localPosition.y, 0);
            }
            for (int i = 0; i < turnItemControl.Length; i++)
            {
                turnItemControl[i].gameObject.SetActive(true);
            }
            WinPanel winpanelview = FiveBlessingGameController.Instance.GetViewPage<WinPanel>(PageEnum.WinPanel);
            winpanelview.ShowPanel();
        }
        protected override void EventBind()
        {
            base.EventBind();
        }

        protected override void EventRemove()
        {
            base.EventRemove();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        /// <summary>
        /// ContentToViewGamePlayResult回调
        /// </summary>
        /// <param name="evt"></param>
        private void ContentToViewGamePlay(EventHandleModel.IEvent evt)
        {
            //开始游戏
            ContentToViewGamePlayResult _evt = evt as ContentToViewGamePlayResult;
            GameController.Instance.PrintMsg("Test");
            _Mianview.SetButton(false);
            StartGame();

        }

        /// <summary>
        /// Locks the main view's buttons, then starts a spin, the same way the
        /// ContentToViewGamePlay handler does.
        /// </summary>
        public void GamePlay()
        {
            GameController.Instance.PrintMsg("Test");
            _Mianview.SetButton(false);
            StartGame();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        // Use this for initialization
        void Start()
        {
            // Fetched here rather than in BindGameObject, so GamePlay, StopTurn and ShowResult
            // need Start to have run before they can use these.
            _Mianview = FiveBlessingGameController.Instance.GetViewPage<FiveBlessingGameView>(PageEnum.FiveBlessingGameView);
            _MainContent = FiveBlessingGameController.Instance.GetContentPage<FiveBlessingGameContent>(ContentEnum.FiveBlessingGameContent);

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
