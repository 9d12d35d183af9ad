using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace FruitsSlot
{
    public class GamePlayView : ViewBase
    {
        /// <summary>
        /// Replaced in BindGameObject by every TurnItemControl found under this view, so the loops
        /// use that found set rather than 20 empty slots.
        /// </summary>
        TurnItemControl[] turnItemControl = new TurnItemControl[20];
        /// <summary>
        /// 决定最后给线的图片
        /// </summary>
        public Image[] resultImage;
        Transform startY;
        /// <summary>
        /// 目标线
        /// </summary>
        Transform endY;
        /// <summary>
        /// 线
        /// </summary>
        Transform[] Lines = new Transform[9];
        int lineIndex;
        /// <summary>
        /// 5条中奖线
        /// </summary>
        Transform[] resultLine = new Transform[5];
        GamePlayContent _content;
        FruitsSlotGameView _Mianview;
        FruitsSlotGameContent _MainContent;
        /// <summary>
        /// 中奖动画
        /// </summary>
        Animator[] AnimatorGroup = new Animator[15];
        int RateCount;
        protected override void Awake()
        {
            base.Awake();
        }

        protected override void BindGameObject()
        {
            base.BindGameObject();
            turnItemControl = transform.GetComponentsInChildren<TurnItemControl>();
            //结果线长条
            Transform mask = Bind<Transform>(transform.FindChild("ResultGroup/Mask"));
            startY = Bind<Transform>(mask.FindChild("StartY"));
            endY = Bind<Transform>(mask.FindChild("EndY"));
            //5条结果线
            for (int i = 0; i < resultLine.Length; i++)
            {
                resultLine[i] = Bind<Transform>(mask.FindChild("Line" + i));
            }
            //Line
            for (int i = 0; i < Lines.Length; i++)
            {
                // Line objects are looked up without Bind; StartGame skips any entry that is null.
                Lines[i] = transform.FindChild("Line/Line" + i);
            }
            //动画组
            for (int i = 0; i < AnimatorGroup.Length; i++)
            {
                AnimatorGroup[i] = Bind<Animator>(transform.FindChild("AniamtionGroup/Mask/Anim" + i));
            }
        }

        /// <summary>
        /// 开始游戏
        /// </summary>
        void StartGame()
        {
            FruitsSlotLocalResourcese.Instance.PlayStart();
            FruitsSlotLocalResourcese.Instance.PlayStroll();
            // Resets the lines and re-activates all reels before the state switches to GameStrol,
            // which makes the main view ignore start clicks until the round ends.
            SetResultLineBack();
            _Mianview.PlayStartAnim();
            for (int i = 0; i < Lines.Length; i++)
            {
                if (Lines[i] != null)
                {
                    Lines[i].gameObject.SetActive(false);
                }
            }
            Tools.HNSingleton<GameConfig>.Instance.GameState = (int)GameConfig.GameStates.GameStrol;
            Tools.HNSingleton<GameConfig>.Instance.changeState = false;
            for (int i = 0; i < resultLine.Length; i++)
            {
                resultLine[i].localPosition = new Vector3(0, startY.localPosition.y, 0);
            }
            for (int i = 0; i < resultImage.Length; i++)
            {
                // Stops and hides each slot's win animation, sets its image to the symbol id sent
                // by the server and restores full white, undoing the grey dimming of the previous
                // win.
                AnimatorGroup[i].GetComponent<Animator>().SetTrigger("stop");
                AnimatorGroup[i].gameObject.SetActive(false);
                resultImage[i].sprite = FruitsSlotLocalResourcese.Instance.FruitSlotSprites[Tools.HNSingleton<GameConfig>.Instance.iTypeImgid[i]];
                resultImage[i].color = Color.white;
            }
            for (int i = 0; i < turnItemControl.Length; i++)
            {
                turnItemControl[i].StartMoving();
            }
        }
        /// <summary>
        /// 停止转动
        /// </summary>
        public void StopTurn()
        {
            // Restores the start-auto button, then stops every reel.
            _Mianview.SetButton(true);
            for (int i = 0; i < turnItemControl.Length; i++)
            {
                turnItemControl[i].StopMoveing();
            }
        }
        protected override void Init()
        {
            base.Init();
            _content = FruitsSlotGameController.Instance.GetContentPage<GamePlayContent>(ContentEnum.GamePlayContent);
        }
        public void NormalShowLineResult(int LineIndex)
        {
            // Slides one result line to endY over 0.5 s; only index 4, the last of the five lines,
            // calls ShowResult, so callers must include index 4.
            resultLine[LineIndex].DOLocalMoveY(endY.localPosition.y, 0.5f).SetEase(Ease.OutQuart)
               .OnComplete(() =>
               {
                   if (LineIndex == 4)
                   {
                       ShowResult();
                   }
                   return;
               });
        }
        /// <summary>
        /// 同时显示全部结果线
        /// </summary>
        public void QuickShowResult()
        {
            for (int i = 0; i < resultLine.Length; i++)
            {
                lineIndex = i;
                int currentIndex = i;
                resultLine[i].DOLocalMoveY(endY.localPosition.y, 0.5f).SetEase(Ease.OutQuart)
                .OnComplete(() =>
                {
                    if (currentIndex == 4)
                    {
                        ShowResult();
                    }
                    return;
                });
            }
        }

        /// <summary>
        /// 显示结果
        /// </summary>
        void ShowResult()
        {
            // Switches to the win animation state, which blocks start clicks, and copies the free
            // count into the player info.
            Tools.HNSingleton<GameConfig>.Instance.GameState = (int)GameConfig.GameStates.GameWinAnimation;
            Tools.HNSingleton<GameConfig>.Instance.changeState = false;
            _content._userInfo._freeTime = Tools.HNSingleton<GameConfig>.Instance.freeCount;
            // Any money, pool win or free spins go through the win animation; the Mali flag and
            // auto play are checked here only when none of these applies.
            if (Tools.HNSingleton<GameConfig>.Instance.iWinMoney > 0 || Tools.HNSingleton<GameConfig>.Instance.iWinPond > 0 || Tools.HNSingleton<GameConfig>.Instance.freeCount > 0)
            {
                NormalWinAnimation();
            }
            else
            {
                if (Tools.HNSingleton<GameConfig>.Instance.isMary == 1)
                {
                    // Invoked by name two seconds later, so RequestMali must keep that exact name.
                    Invoke("RequestMali", 2.0f);
                }
                else
                {
                    if (Tools.HNSingleton<GameConfig>.Instance.IsAuto)
                    {
                        // In this branch the next spin is requested before GameState is set to 5.
                        _MainContent.RequstGameBgein();
                    }
                    Tools.HNSingleton<GameConfig>.Instance.GameState = 5;
                    Tools.HNSingleton<GameConfig>.Instance.changeState = false;
                }
            }
        }
        public void NormalWinAnimation()
        {
            // Hit slots, those with flag 1, play the animator state named after their symbol id,
            // e.g. id 3 plays state "3"; missed slots are dimmed to 40% grey. This runs only when
            // money or free spins are won.
            if (Tools.HNSingleton<GameConfig>.Instance.iWinMoney > 0 || Tools.HNSingleton<GameConfig>.Instance.freeCount > 0)
            {
                for (int i = 0; i < Tools.HNSingleton<GameConfig>.Instance.iTypeImgHit.Length; i++)
                {
                    if (Tools.HNSingleton<GameConfig>.Instance.iTypeImgHit[i] == 1)
                    {
                        AnimatorGroup[i].gameObject.SetActive(true);
                        AnimatorGroup[i].Play(Tools.HNSingleton<GameConfig>.Instance.iTypeImgid[i].ToString());
                    }
                    else
                    {
                        resultImage[i].color = new Color(0.4f, 0.4f, 0.4f);
                    }
                }
            }
            // A line is shown when its m_LineType entry is 1; Lines has 9 entries, so m_LineType
            // must hold at least 9.
            for (int i = 0; i < Lines.Length; i++)
            {
                if (Tools.HNSingleton<GameConfig>.Instance.m_LineType[i] == 1)
                {
                    Lines[i].gameObject.SetActive(true);
                }
            }
            // GetWinMoney runs one second later, through Invoke by name.
            Invoke("GetWinMoney", 1.0f);
        }
        /// <summary>
        /// 请求玛丽
        /// </summary>
        public void RequestMali()
        {
            LittleView.Instance.GetMali();
            Tools.HNSingleton<GameConfig>.Instance.historyAuto = Tools.HNSingleton<GameConfig>.Instance.IsAuto;
            Tools.HNSingleton<GameConfig>.Instance.IsAuto = false;
        }
        void GetWinMoney()
        {
            // With no money won, ends the round with state 5 and, when auto is on, requests the
            // next spin; otherwise it sends the score claim to the content page.
            if (Tools.HNSingleton<GameConfig>.Instance.iWinMoney <= 0)
            {
                Tools.HNSingleton<GameConfig>.Instance.GameState = 5;
                Tools.HNSingleton<GameConfig>.Instance.changeState = false;
                if (Tools.HNSingleton<GameConfig>.Instance.IsAuto)
                {
                    _MainContent.RequstGameBgein();
                }
            }
            else
            {
                _content.RequesGetMoney();
            }
        }
        /// <summary>
        /// 设置结果线起点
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
        public void GamePlay()
        {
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
        private void Start()
        {
            // The main view and content are fetched only here, so ShowResult and GetWinMoney rely
            // on Start having run before a round ends.
            _Mianview = FruitsSlotGameController.Instance.GetViewPage<FruitsSlotGameView>(PageEnum.FruitsSlotGameView);
            _MainContent = FruitsSlotGameController.Instance.GetContentPage<FruitsSlotGameContent>(ContentEnum.FruitsSlotGameContent);
        }
        private void Update()
        {

        }
    }

}
