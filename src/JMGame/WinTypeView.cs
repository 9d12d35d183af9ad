/*
 * Plays the win banner. A ViewToView_ShowWinScore event picks one of three spine types, plays its
 * sound and runs UpdateWinScore, which animates the banner in, counts the number up, credits the
 * player's money and animates out. When the banner closes, HidePanel requests the next round at
 * once if auto play is on; otherwise it returns the game view to standby in state 2.
 * BindGameObject also runs a one-off pass of every spine's out animation off-screen.
 */
using UnityEngine;
using System.Collections;
using EventHandleModel;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using Tools;

namespace JMGame
{
    public class WinTypeView : ViewBase
    {
        private GameObject Root;
        private GameObject[] SpineGo = new GameObject[3];
        private Image[] ImageNumbers = new Image[8];
        /// <summary>
        /// The first child of each type spine. The number row is moved onto it so the amount sits
        /// inside that banner.
        /// </summary>
        private Transform[] pos = new Transform[3];
        private Transform numberRoot;
        private GameObject currentSpineGo;
        private GameObject CoinPartical;

        protected override void BindGameObject()
        {
            base.BindGameObject();
            Root = this.transform.FindChild("Root").gameObject;
            for (int i = 0; i < SpineGo.Length; i++)
            {
                SpineGo[i] = Root.transform.FindChild("type"+i).gameObject;
                pos[i] = SpineGo[i].transform.GetChild(0);
            }
            numberRoot = this.Bind<Transform>(Root.transform.FindChild("Number"));
            for (int i = 0; i < ImageNumbers.Length; i++)
            {
                ImageNumbers[i] = this.Bind<Image>(numberRoot.FindChild("Content/Image"+i));
            }
            CoinPartical = Root.transform.FindChild("CoinPartical").gameObject;
            // The root is shifted 1000 units up while each spine plays its out animation. Two
            // seconds later, SetSpine puts the root back at zero and hides everything.
            Root.transform.localPosition += new Vector3(0, 1000, 0);
            Root.SetActive(true);
            for (int i = 0; i < SpineGo.Length; i++)
            {
                SpineGo[i].SetActive(true);
                SkeletonGraphic skeletonTemp = SpineGo[i].GetComponent<SkeletonGraphic>();
                Spine.AnimationState state = skeletonTemp.AnimationState;
                state.SetAnimation(0, "out", false);
            }
            this.Invoke("SetSpine", 2);
        }

        private void SetSpine()
        {
            Root.transform.localPosition = Vector3.zero;
            for (int i = 0; i < SpineGo.Length; i++)
            {
                SpineGo[i].SetActive(false);
            }
            Root.SetActive(false);
        }

        protected override void EventBind()
        {
            base.EventBind();
        }

        protected override void EventRemove()
        {
            base.EventRemove();
        }

        protected override void Init()
        {
            base.Init();
            AddListener();
        }

        private void AddListener()
        {
            this.AddEventListener(GameEventID.ViewToView_ShowWinScore, ViewToViewShowWinscoreResultFuc);
        }

        private void RemoveListener()
        {
            this.RemoveEventListener(GameEventID.ViewToView_ShowWinScore, ViewToViewShowWinscoreResultFuc);
        }

        private void ViewToViewShowWinscoreResultFuc(IEvent evt)
        {
            ViewToViewShowWinScoreResult data = evt as ViewToViewShowWinScoreResult;
            if(data._type==0)
            {
                LocalResourcesManager.Instance.PlaySmallWinAudio();
            }
            else if (data._type == 1)
            {
                LocalResourcesManager.Instance.PlayMidlleWinAudio();
            }
            else if (data._type == 2)
            {
                LocalResourcesManager.Instance.PlayBigWinAudio();
            }
            ShowPanel(data._type, data._money);
        }

        private void ShowPanel(int type,long score)
        {
            // A negative type shows nothing. A type of 3 or more activates no spine and leaves
            // currentSpineGo at its earlier value.
            if(type<0)
            {
                return;
            }
            for (int i = 0; i < SpineGo.Length; i++)
            {
                if (i == type)
                {
                    numberRoot.position = pos[i].position;
                    SpineGo[i].SetActive(true);
                    currentSpineGo = SpineGo[i];
                }
                else
                {
                    SpineGo[i].SetActive(false);
                }
            }
            // The number is zeroed and hidden so the previous amount does not show while the
            // banner animates in.
            SetScore(0);
            numberRoot.gameObject.SetActive(false);
            Root.SetActive(true);
            if(HNSingleton<GameConfig>.Instance.iWinType==4)
            {
                StartCoroutine("UpdateWinScore", score);
            }
            else
            {
                StartCoroutine("UpdateWinScore", score);
            }
        }

        private void HidePanel()
        {
            Root.SetActive(false);
            // State 5 is set before the auto check. With auto on it stays 5 while the next begin
            // request goes out; otherwise standby resets it to 2.
            HNSingleton<GameConfig>.Instance.GameState = 5;
            HNSingleton<GameConfig>.Instance.ChangeState = false;
            if (HNSingleton<GameConfig>.Instance.IsAuto)
            {
                JewelsMazeContent jewelsMazeContent = JMGameController.Instance.GetContentPage(ContentEnum.JewelsMazeContent) as JewelsMazeContent;
                jewelsMazeContent.RequestGameBegin(HNSingleton<GameConfig>.Instance.Notes);
            }
            else
            {
                GamePLayView gamePLayView = JMGameController.Instance.GetViewPage(PageEnum.GamePLayView) as GamePLayView;
                gamePLayView.ShowStandBy();
                HNSingleton<GameConfig>.Instance.GameState = 2;
                HNSingleton<GameConfig>.Instance.ChangeState = false;
            }
        }

        private void SetScore(long score)
        {
            // Up to eight digits are drawn left to right and the remaining images are disabled, so
            // a longer number shows only its first eight digits.
            string temp = score.ToString();
            for(int i=0;i< ImageNumbers.Length;i++)
            {
                if(i<temp.Length)
                {
                    ImageNumbers[i].sprite = LocalResourcesManager.Instance.PopNumberSprite[int.Parse(temp[i].ToString())];
                    ImageNumbers[i].enabled = true;
                }
                else
                {
                    ImageNumbers[i].enabled = false;
                }
            }
        }

        /// <summary>
        /// Timeline: a 0.2 s wait, the in animation for 0.883 s, the count-up, a coin burst, a 1 s
        /// hold, the out animation for 0.883 s, then HidePanel.
        /// </summary>
        IEnumerator UpdateWinScore(long winScore)
        {
            yield return new WaitForSeconds(0.2f);
            SkeletonGraphic skeletonTemp = currentSpineGo.GetComponent<SkeletonGraphic>();
            Spine.AnimationState state = skeletonTemp.AnimationState;
            state.SetAnimation(0, "in", false);
            yield return new WaitForSeconds(0.883f);
            state.SetAnimation(0, "standby", false);
            numberRoot.gameObject.SetActive(true);
            long scoreShow = 0;
            long perMoney = 0;
            // The step is winScore / 25 rounded up, so the count needs at most 25 steps. For
            // example, 1001 gives 41 per step, reaching 984 after 24 steps and clamping to 1001 on
            // the 25th.
            if (winScore % 25 == 0)
            {
                perMoney = winScore / 25;
            }
            else
            {
                perMoney = winScore / 25 + 1;
            }
            float time = 0;
            // One step runs per frame, so the count lasts at most 25 frames whatever the frame
            // rate. A winScore of 0 skips the loop entirely.
            while (time <= 0.5f && scoreShow != winScore)
            {
                scoreShow += perMoney;
                if (scoreShow > winScore)
                {
                   scoreShow =winScore;
                }
                SetScore(scoreShow);
                time += 0.02f;
                yield return new WaitForEndOfFrame();
            }
            BetPanelContent betPanelContent = JMGameController.Instance.GetContentPage(ContentEnum.BetPanelContent) as BetPanelContent;
            // The credit uses GameConfig.iWinMoney, not the displayed winScore, and goes through
            // the _userMoney setter, so a change raises the money event.
            betPanelContent._userInfo._userMoney += HNSingleton<GameConfig>.Instance.iWinMoney;
            CoinPartical.GetComponent<ParticleSystem>().Play();
            yield return new WaitForSeconds(1);
            numberRoot.gameObject.SetActive(false);
            state.SetAnimation(0, "out", false);
            yield return new WaitForSeconds(0.883f);
            HidePanel();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            RemoveListener();
        }
    }
}
