/*
 * Drives the four betting areas of the table. Each area button broadcasts its index through
 * Dispatcher as ViewEvent.BetDeskButtonClick. The view shows the table's total bets, the local
 * player's bets and the player's result in each area. Five highlight lines, each with a
 * DOTweenAnimation, mark a winning area: ShowWinArea replays one and HideWinArea hides them all.
 * Arrays passed in hold one value per area in button order, and HideBetInfo clears the labels
 * between rounds.
 */
using UnityEngine;
using UnityEngine.UI;
using Content;
using DG.Tweening;
using UserInterface;

namespace RALNEVO
{
    public class DeskView:ViewBehaviour
    {


        private Button bet0;
        private Button bet1;
        private Button bet2;
        private Button bet3;

        /// <summary>
        /// Per-area labels indexed 0 to 3 like the buttons; myBetLose sits beside myBet under the
        /// same parent object.
        /// </summary>
        private Text[] totoalBet=new Text[4];
        private Text[] myBet = new Text[4];
        private Text[] myBetLose = new Text[4];
        /// <summary>
        /// Five highlights: 0 to 3 are bound in the area loop and the fifth by its own lookup.
        /// </summary>
        private Image[] brightLine = new Image[5];
        private DOTweenAnimation[] anims=new DOTweenAnimation[5];
        private int animIndex = -1;


        /// <summary>
        /// 绑定ui物体
        /// </summary>
        protected override void BindObjects()
        {
            base.BindObjects();

            bet0 = RichBehaver.SearchChild<Button>(transform, "BetArea/Button0");//0  热刀
            bet1 = RichBehaver.SearchChild<Button>(transform, "BetArea/Button1");//1  双炸
            bet2 = RichBehaver.SearchChild<Button>(transform, "BetArea/Button2");//2  单炸
            bet3 = RichBehaver.SearchChild<Button>(transform, "BetArea/Button3");//3  平
            for (int i = 0; i < totoalBet.Length; i++)//初始化桌子上所有显示区域
            {
                totoalBet[i] = RichBehaver.SearchChild<Text>(transform, "TotalBet/" + i);
                myBet[i] = RichBehaver.SearchChild<Text>(transform, "MyBet/" + i + "/goldText");
                myBetLose[i] = RichBehaver.SearchChild<Text>(transform, "MyBet/" + i + "/sliverText");
                brightLine[i] = RichBehaver.SearchChild<Image>(transform, "BrightLine/" + i);
                
            }
            brightLine[4] = RichBehaver.SearchChild<Image>(transform, "BrightLine/4");

            for (int i = 0; i < anims.Length; i++)
            {
                // A highlight without a DOTweenAnimation leaves null here, which ShowWinArea
                // checks.
                anims[i] = brightLine[i].gameObject.GetComponent<DOTweenAnimation>();
            }
            
           
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        protected override void BindEvents()
        {
            base.BindEvents();

            // RemoveEvents removes these same four handlers.
            bet0.onClick.AddListener(Bet0Click);
            bet1.onClick.AddListener(Bet1Click);
            bet2.onClick.AddListener(Bet2Click);
            bet3.onClick.AddListener(Bet3Click);
        }
        
        void Bet3Click()
        {
            // The payload is the area index, so handlers of BetDeskButtonClick receive 3 for
            // Button3.
            Dispatcher.Instance.TriggerEvent(ViewEvent.BetDeskButtonClick, 3);
        }
        void Bet2Click()
        {
            Dispatcher.Instance.TriggerEvent(ViewEvent.BetDeskButtonClick, 2);
        }
        void Bet1Click()
        {
            Dispatcher.Instance.TriggerEvent(ViewEvent.BetDeskButtonClick, 1);
        }
        void Bet0Click()
        {
            Dispatcher.Instance.TriggerEvent(ViewEvent.BetDeskButtonClick, 0);
        }
        /// <summary>
        /// 移除事件
        /// </summary>
        protected override void RemoveEvents()
        {
            base.RemoveEvents();

            bet0.onClick.RemoveListener(Bet0Click);
            bet1.onClick.RemoveListener(Bet1Click);
            bet2.onClick.RemoveListener(Bet2Click);
            bet3.onClick.RemoveListener(Bet3Click);
        }
        /// <summary>
        /// 显示获胜区域
        /// </summary>
        /// <param name="index"></param>
        public void ShowWinArea(int index)
        {
            // Accepts 0 to 4 because there are five highlights, one more than the bet areas.
            if (index < 0 || index > 4)
            {
                Debug.LogError("桌子下注按钮超角标："+index);
                return;
            }
            
            if (anims[index] == null)
            {
                return;
            }
            if (!brightLine[index].gameObject.activeSelf)
            {
                brightLine[index].gameObject.SetActive(true);
            }            
            // Rewinding before restarting replays the animation from its start, even if it is
            // already playing or has finished.
            anims[index].DORewind();
            anims[index].DORestart();
            // Records the last highlighted index.
            animIndex = index;
        }
        /// <summary>
        /// 显示桌子当前总注数
        /// </summary>
        /// <param name="data"></param>
        public void ShowTotalBet(long[] data)
        {
            // Needs a value for each of the four areas; only positive totals are written, so a
            // zero or negative entry leaves that label unchanged until HideBetInfo hides it.
            if (data.Length<4)
            {
                return;
            }

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > 0)
                {
                    if (!totoalBet[i].gameObject.activeSelf)
                    {
                        totoalBet[i].gameObject.SetActive(true);
                    }
                    totoalBet[i].text = UtilsTool.GetMoneyStringByLong(data[i]);
                }
                
            }
        }

        /// <summary>
        /// 更新玩家区域内的注数
        /// </summary>
        /// <param name="data"></param>
        public void ShowMyBet(long[] data)
        {
            if (data.Length<4)
            {
                return;
            }
           
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > 0)
                {
                    //如果有下注，那么显示操作信息
                    if (!myBet[i].transform.parent.gameObject.activeSelf)
                    {
                        // The gold and silver toggling happens only when the area's container is
                        // hidden, which is on the first bet in a round; later updates just rewrite
                        // the amount.
                        myBet[i].transform.parent.gameObject.SetActive(true);
                        myBet[i].gameObject.SetActive(true);
                        myBetLose[i].gameObject.SetActive(false);
                    }                    
                    myBet[i].text = UtilsTool.GetMoneyStringByLong(data[i]);
                }
            }
        }
        public void ShowMyBetResult(long[] data)
        {
            if (data.Length < 4)
            {
                return;
            }
            for (int i = 0; i < data.Length; i++)
            {
                  // Every area's container is shown. Zero counts as a win, so an area with no bet
                  // shows "+" and a formatted zero in gold. For example, 500 shows "+" with the
                  // formatted 500, and -200 goes to the silver label.
                  bool isWin = data[i] >= 0;              
                  myBet[i].transform.parent.gameObject.SetActive(true);
                  myBet[i].gameObject.SetActive(isWin);
                  myBetLose[i].gameObject.SetActive(!isWin);
                  if (isWin)
                  {
                      myBet[i].text = "+"+UtilsTool.GetMoneyStringByLong(data[i]);
                  }
                  else
                  {
                      myBetLose[i].text = UtilsTool.GetMoneyStringByLongWithSymbol(data[i]);
                  }     
                
            }
        }
        /// <summary>
        /// 隐藏所有区域提示
        /// </summary>
        public void HideWinArea()
        {
            for (int i = 0; i < anims.Length; i++)
            {
                if (anims[i] != null)
                {
                    // Deactivates the highlight objects themselves; ShowWinArea reactivates one
                    // before replaying it.
                    anims[i].gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 隐藏所有下注信息
        /// </summary>
        public void HideBetInfo()
        {
            for (int i = 0; i < myBet.Length; i++)
            {
                // Hiding the parent container hides both the gold and the silver text for that
                // area.
                totoalBet[i].gameObject.SetActive(false);
                myBet[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }
}
