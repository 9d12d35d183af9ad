/*
 * Runs the big-win panel. Awake binds the children, creates the RedPacket effect, listens for the
 * Secondary_WinPanel event raised by ShowTurnResult.GoBackHome, and hooks up the share buttons. On
 * the event it shows the jiang tier for the win type, optionally shows an extra-award banner, and
 * counts the score up in digit sprites. It then waits for a share choice when iWinType is 4 and
 * auto play is off; otherwise it hides itself. Hiding sets GameState 5 and starts the next game
 * when auto play is on. OnDestroy removes the listener and the button handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using EventHandleModel;
using Tools;
using UnityEngine.Events;
using DG.Tweening;

namespace MoreWealthMoreLuck
{
    public class WinPanel : MonoBehaviour
    {
        GameObject winPanel;//中奖面板游戏物体
        /// <summary>
        /// Four tiers, bound from children jiang1 to jiang4; win type n uses jiang[n - 1].
        /// </summary>
        GameObject[] jiang;//奖品物体
        Image[] ImageNumbers;
        /// <summary>
        /// 数字精灵
        /// </summary>
        public Sprite[] SpritsNumbers;
        Transform[] pos;//数字位置
        Transform numberRoot;

        Button ButtonShare;
        Button ButtonNoShare;

        GameObject ParticalGo;
        Text TextExtraAward;

        void Awake()
        {
            BindGameObject();
            Init();
            AddListener();
            BindEvent();
        }

        /// <summary>
        /// 绑定游戏物体
        /// </summary>
        void BindGameObject()
        {
            winPanel = transform.FindChild("Root").gameObject;
            jiang = new GameObject[4];
            pos = new Transform[4];

            for (int i = 0; i < jiang.Length; i++)
            {
                // Each tier needs a "pos" child, which marks where the number row is placed for
                // that tier.
                jiang[i] = winPanel.transform.FindChild("jiang" + (i + 1)).gameObject;
                pos[i] = jiang[i].transform.FindChild("pos");
            }

            // Nine digit slots, Content/Image0 to Image8, so a score with more than nine digits
            // shows only its first nine.
            ImageNumbers = new Image[9];
            numberRoot = winPanel.transform.FindChild("Number");
            for (int i = 0; i < ImageNumbers.Length; i++)
            {
                ImageNumbers[i] = numberRoot.FindChild("Content/Image" + i).GetComponent<Image>();
            }

            ButtonShare = winPanel.transform.FindChild("ButtonShare").GetComponent<Button>();
            ButtonNoShare = winPanel.transform.FindChild("ButtonNoShare").GetComponent<Button>();
            ParticalGo = winPanel.transform.FindChild("PacketPartical").gameObject;
            TextExtraAward = ParticalGo.transform.FindChild("Text").GetComponent<Text>();
        }
        /// <summary>
        /// 游戏对象初始化
        /// </summary>
        void Init()
        {
             try
            {
                // A failure to load or create the effect is logged and the rest of Awake
                // continues; ParticalGo is then not deactivated here and keeps its authored state.
                GameObject redpacket = Content.Utils.GetResourceByPath<GameObject>("RedPacket/RedPacket");
                GameObject res = (GameObject)Instantiate(redpacket);

                res.transform.SetParent(this.ParticalGo.transform);
                res.name = "RedPacket";
                res.transform.localScale = Vector3.one;
                res.transform.localPosition = Vector3.zero;
                
                ParticalGo.SetActive(false);
            }
            catch (System.Exception ex)
            {
                Debug.LogException(ex);
            }
        }
        /// <summary>
        /// 添加监听事件
        /// </summary>
        void AddListener()
        {
            // The listener stays registered until OnDestroy calls RemoveListener.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Secondary_WinPanel, WinPanelResult);
        }
        void Start()
        {
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        void BindEvent()
        {
            ButtonShare.onClick.AddListener(ButtonShareClick);
            ButtonNoShare.onClick.AddListener(ButtonNoShareClick);

        }
        /// <summary>
        /// 移除事件
        /// </summary>
        void RemoveEvent()
        {
            ButtonShare.onClick.RemoveListener(ButtonShareClick);
            ButtonNoShare.onClick.RemoveListener(ButtonNoShareClick);
        }
        /// <summary>
        /// 分享按钮点击
        /// </summary>
        void ButtonShareClick()
        {
            // Hiding the buttons first means a second click cannot repeat the share; they reappear
            // only when UpdateWinScore calls ButtonState(true).
            ButtonState(false);
            string RankInfoAward = string.Empty;
            // The share text uses GameConfig's iWinPond plus iWinMoney, not the score passed to
            // ShowPanel.
            long rankAward = GameConfig.Instance.iWinPond + GameConfig.Instance.iWinMoney;
            RankInfoAward = "在多财多福游戏中赢得了彩金金玉满堂： " + rankAward + " 金币";
            
            GameController.Instance.ShareGameScreen(RankInfoAward);
            
            HidePanel();
        }
        /// <summary>
        /// 不分享按钮点击
        /// </summary>
        void ButtonNoShareClick()
        {
            ButtonState(false);
            HidePanel();
        }

        /// <summary>
        /// 玩家选择开关按钮
        /// </summary>
        /// <param name="isTrue"></param>
        void ButtonState(bool isTrue)
        {
            ButtonNoShare.gameObject.SetActive(isTrue);
            ButtonShare.gameObject.SetActive(isTrue);
        }
        /// <summary>
        /// 移除监听事件
        /// </summary>
        void RemoveListener()
        {
            // Removal is skipped when the EventCenter instance is null.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Secondary_WinPanel, WinPanelResult);
        }

        /// <summary>
        /// 大中奖面板显示
        /// </summary>
        /// <param name="evt"></param>
        void WinPanelResult(IEvent evt)
        {
            // The as-cast yields null for any other event type, and the next line then throws.
            SecondaryWinPanelkResult result = evt as SecondaryWinPanelkResult;

            ShowPanel(result.winType, result.winScore);
        }
        /// <summary>
        /// 大中奖面板显示
        /// </summary>
        /// <param name="type"></param>
        /// <param name="score"></param>
        void ShowPanel(int type, long score)
        {
            // Types 0 and below are ignored; 1 to 4 pick a tier, and higher values still open the
            // panel but with no tier shown.
            if (type <= 0)
            {
                return;
            }

            if (GameConfig.Instance.ExtraAward > 0)
            {
                ParticalGo.SetActive(true);
                // Grows from the zero scale that HidePanel leaves behind.
                TextExtraAward.transform.DOScale(1.0f, 0.5f).SetEase(Ease.OutElastic);
                TextExtraAward.text = "额外+" + GameConfig.Instance.ExtraAward + "%";
            }

            for (int z = 0; z < jiang.Length; z++)
            {
                if (z == type - 1)
                {
                    numberRoot.position = pos[z].position;
                    jiang[z].SetActive(true);
                }
                else
                {
                    jiang[z].SetActive(false);
                }
            }
            // Resets the digits to "0" and keeps them hidden until UpdateWinScore shows them after
            // 0.2 s.
            SetScore(0);
            numberRoot.gameObject.SetActive(false);
            winPanel.SetActive(true);

            if (GameConfig.Instance.iWinType == 4)
            {
                // Started by name with one argument, so the string must match UpdateWinScore.
                StartCoroutine("UpdateWinScore", score);
            }
            else
            {
                StartCoroutine("UpdateWinScore", score);
            }
        }
        void HidePanel()
        {
            winPanel.SetActive(false);
            if (GameConfig.Instance.ExtraAward > 0)
            {
                // Resetting the scale to zero lets the next ShowPanel tween grow the banner again.
                TextExtraAward.transform.localScale = Vector3.zero;
                ParticalGo.SetActive(false);
            }
            GameConfig.Instance.GameState = 5;
            GameConfig.Instance.changeState = false;
            if (GameConfig.Instance.IsAuto)
            {
                GDController.Instance.content.BeginGame();
               
            }
        }

        void SetScore(long score)
        {
            string strScore = score.ToString();
            for (int i = 0; i < ImageNumbers.Length; i++)
            {
                if (i < strScore.Length)
                {
                    // Each character of the decimal string picks a sprite; for example, 1205 fills
                    // images 0 to 3 with 1, 2, 0 and 5 and disables images 4 to 8.
                    ImageNumbers[i].sprite = SpritsNumbers[int.Parse(strScore[i].ToString())];
                    this.ImageNumbers[i].enabled = true;
                }
                else
                {
                    this.ImageNumbers[i].enabled = false;
                }
            }
        }

        IEnumerator UpdateWinScore(long winScore)
        {
            yield return new WaitForSeconds(0.2f);

            numberRoot.gameObject.SetActive(true);
            long scoreShow = 0;
            long perMoney = 0;
            // The step is winScore / 25 rounded up; 1000 gives 40, and 1010 gives 41, which passes
            // the target on step 25 and is clamped back.
            if (winScore % 25 == 0)
            {
                perMoney = winScore / 25;
            }
            else
            {
                perMoney = winScore / 25 + 1;
            }
            float time = 0f;

            // The timer adds a fixed 0.02 per frame, not the real frame time, so the count-up is
            // capped at about 25 frames. A winScore of 0 skips the loop because the shown value
            // already matches.
            while (time <= 0.5f && scoreShow != winScore)
            {
                scoreShow += perMoney;
                if (scoreShow > winScore)
                {
                    scoreShow = winScore;
                }
                SetScore(scoreShow);
                time += 0.02f;
                yield return new WaitForEndOfFrame();
            }
            // Forces the exact total in case the frame cap ended the loop early.
            scoreShow = winScore;
            
            SetScore(scoreShow);
            yield return new WaitForSeconds(1f);

            // Only a tier-4 win outside auto play waits for the share buttons, and HidePanel then
            // runs from their click handlers.
            if (GameConfig.Instance.iWinType == 4 && !GameConfig.Instance.IsAuto)
            {
                ButtonState(true);
            }
            else
            {
                HidePanel();
            }
        }
        void OnEnable()
        {
        }
        void OnDestroy()
        {
            RemoveListener();
            RemoveEvent();
        }
    }
}
