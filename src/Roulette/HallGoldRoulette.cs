/*
 * Runs a prize-wheel panel that takes its setup, history and draw results from a RouletteLogic
 * singleton, sends requests to it and gets replies back through EventCenter listeners. Enabling
 * the panel requests any missing setup or history. The setup reply fills the eight wheel sectors,
 * prices and remaining-draw counter, and the history reply builds the result list. A draw button
 * checks diamonds and remaining draws, requests a draw and sets state to Rotating. The draw reply
 * queues hidden result rows and starts the spin coroutine. When the spin ends, the chosen sector
 * flashes and Update reveals queued rows, while the shared state gates new draws and drives
 * RouletteLight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EventHandleModel;
using ClientPlat;
using System;
using DG.Tweening;
using UnityEngine.UI;
using HallEvent;
using Tools;

namespace Roulette
{
    /// <summary>
    /// A field of this type starts at Stoped (value 0), so a fresh controller accepts a draw;
    /// Rotating lasts from the draw request through the spin, and Waiting covers the sector flash
    /// afterwards.
    /// </summary>
    public enum RunState
    {
        Stoped,
        Waiting,
        Rotating
    }

    public class HallGoldRouletteControl : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake; RouletteLight reads it to follow the wheel's state.
        /// </summary>
        public static HallGoldRouletteControl Instance;
        /// <summary>
        /// Set by the setup and history listeners; OnEnable re-requests only the parts still false,
        /// and Initing waits until both are true.
        /// </summary>
        bool initInfo;
        bool initHistory;

        /// <summary>
        /// Turned on when a spin finishes and off once the queue empties; Update reveals queued
        /// rows only while it is on.
        /// </summary>
        bool startPushing;
        /// <summary>
        /// 转动的最大速度
        /// </summary>
        [SerializeField]
        int maxSpeed;
        /// <summary>
        /// 转动加速时长
        /// </summary>
        [SerializeField]
        float accelerateTime;
        /// <summary>
        /// 转动总时长
        /// </summary>
        [SerializeField]
        float rotatingTime;
        /// <summary>
        /// 转动结束的角度
        /// </summary>
        [SerializeField]
        float value;
        /// <summary>
        /// 转动结束减速的时长
        /// </summary>
        [SerializeField]
        float decelerateTime;
        /// <summary>
        /// Only Stoped lets a draw button send a request; the spin and flash coroutines move it on
        /// to Waiting and back to Stoped.
        /// </summary>
        public RunState state;
        /// <summary>
        /// Result rows that are already filled in but inactive, revealed one at a time by Update in
        /// the order the draw reply listed them.
        /// </summary>
        Queue<RewardItem> items;

        Button BtnReturn;

        Button BtnStart;
        Button BtnDraw10;
        Button BtnDraw50;

        Transform panPart;
        Transform panBg;

        ScrollRect scrollRect;
        GridLayoutGroup itemGrid;

        /// <summary>
        /// Indexed by draw kind: 0 is the single draw on the start button, 1 and 2 are the
        /// multi-draw buttons; filled from the server's LevPrice.
        /// </summary>
        int[] drawCost;
        int[] drawCount;
        /// <summary>
        /// Starting z angle of each of the eight 45° sectors, indexed by the server's area index.
        /// </summary>
        int[] rewardParts;

        /// <summary>
        /// Area index of the last entry in the latest draw reply; picks the stop angle and the Part
        /// child that flashes.
        /// </summary>
        [SerializeField]
        int selectedReward;

        /// <summary>
        /// Time.time when the spin began; the first two spin phases time themselves from it.
        /// </summary>
        float startTime;

        /// <summary>
        /// Draws already used against the cap in totalCount; raised by each draw reply by the
        /// number of entries it carries.
        /// </summary>
        int currentCount;
        int totalCount;

        public void RequestInit()
        {
            HNSingleton<RouletteLogic>.Instance.RequestInitInfo();
        }

        public void RequestHistoryInfo()
        {
            HNSingleton<RouletteLogic>.Instance.RequestInitHistory();
        }

        /// <summary>
        /// Callers pass the draw kind 0, 1 or 2, the same index used for drawCost and drawCount.
        /// </summary>
        public void RequsetDraw(int count)
        {
            HNSingleton<RouletteLogic>.Instance.RequestDraw(count);
        }

        /// <summary>
        /// Every graphic is made fully transparent here so that OnEnable's fade-in starts from
        /// alpha 0. The Find paths must exist in the prefab, or the GetComponent calls throw.
        /// </summary>
        void Awake()
        {
            Instance = this;

            rewardParts = new int[] { 0, 315, 270, 225, 180, 135, 90, 45 };

            foreach (var graph in gameObject.GetComponentsInChildren<MaskableGraphic>())
            {
                graph.color = new Color(1f, 1f, 1f, 0);
            }
            items = new Queue<RewardItem>();
            BtnReturn = transform.Find("Close").GetComponent<Button>();
            BtnStart = transform.Find("startBtn").GetComponentInChildren<Button>();
            BtnDraw10 = transform.Find("Draw10").GetComponentInChildren<Button>();
            BtnDraw50 = transform.Find("Draw50").GetComponentInChildren<Button>();
            panPart = transform.Find("Rotate_Pan/Part");
            panBg = transform.Find("Rotate_Pan/panBG");
            scrollRect = transform.Find ("list/ScrollRect").GetComponent<ScrollRect>();
            // The first child of this grid serves as the template that new result rows are cloned
            // from.
            itemGrid = scrollRect.content.Find("GameObject").GetComponent<GridLayoutGroup>();

            BtnStart.onClick.AddListener(BtnStartClick);
            BtnDraw10.onClick.AddListener(BtnDraw10Click);
            BtnDraw50.onClick.AddListener(BtnDraw50Click);
            BtnReturn.onClick.AddListener(Close);

            initHistory = false;
            initInfo = false;
            startPushing = false;

            // Until the setup reply replaces it, drawCost holds three zeros.
            drawCost = new int[3];
        }

        /// <summary>
        /// Called on every OnEnable; the three handlers are the only way setup, history and draw
        /// results reach this panel.
        /// </summary>
        void AddListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Roulette_InitInfo, GetInitInfoListen, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Roulette_InitHistory, GetHistoryInfoListen, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Roulette_Draw, DrawResultListen, false);
        }

        void SetToken()
        {
            // Shows the player's diamond balance, read again on each enable and after every draw
            // reply.
            transform.Find("Diamond/diamondText").GetComponent<Text>().text = UtilsTool.GetMoneyStringByLong(GameController.Instance.UserContent.Detail.Diamond);
        }

        /// <summary>
        /// Requests only the data not yet received, resets the spin timings, fades all graphics to
        /// full alpha over 0.3 s, and shows a waiting tip until both replies have arrived.
        /// </summary>
        void OnEnable()
        {
            if(!initInfo)
            {
                RequestInit();
            }
            if(!initHistory)
            {
                RequestHistoryInfo();
            }

            // These assignments override any inspector values each time the panel is enabled: 1.2
            // s speeding up, 1.8 s cruising, 1.4 s slowing down, peak speed 180.
            accelerateTime = 1.2f;
            rotatingTime = 1.8f;
            decelerateTime = 1.4f;
            maxSpeed = 180;

            foreach (var graph in gameObject.GetComponentsInChildren<MaskableGraphic>())
            {
                graph.DOFade(1f, 0.3f);
            }

            AddListener();
            SetToken();

            if(!initInfo || !initHistory)
            {
                StartCoroutine(Initing());
            }
        }


        /// <summary>
        /// Checks the two flags at each end of frame and hides the tip once both listeners have
        /// run.
        /// </summary>
        IEnumerator Initing()
        {
            TextTipView.Instance.ShowTip("正在初始化界面",true);
            while(!initInfo || !initHistory)
            {
                yield return new WaitForEndOfFrame();
            }

            TextTipView.Instance.Hide ();
        }

        /// <summary>
        /// Fills sectors Part0 to Part7 with amounts and sprites, sets the three prices and both
        /// multi-draw labels, and shows remaining draws as topCount − currentCount. Each Count
        /// entry is turned into text and parsed back, so it must hold an integer.
        /// </summary>
        void GetInitInfoListen(IEvent evt)
        {
            RouletteInitInfoEvent getInfo = evt as RouletteInitInfoEvent;
            for(int i=0;i<8;i++)
            {
                panPart.Find("Part" + i).GetComponentInChildren<Text>().text = getInfo.initInfo.number[i].ToString();
                panPart.Find("Part" + i).GetComponentInChildren<Image>().sprite = GetItemPath(getInfo.initInfo.typeId[i]);
            }
            transform.Find("startBtn/diamond/Text").GetComponent<Text>().text = getInfo.initInfo.LevPrice[0].ToString();
            transform.Find("Draw10/diamond/Text").GetComponent<Text>().text = getInfo.initInfo.LevPrice[1].ToString();
            transform.Find("Draw50/diamond/Text").GetComponent<Text>().text = getInfo.initInfo.LevPrice[2].ToString();
            transform.Find("Draw10/Text").GetComponent<Text>().text = int.Parse(getInfo.initInfo.Count[1].ToString()) + "连抽";
            transform.Find("Draw50/Text").GetComponent<Text>().text = int.Parse(getInfo.initInfo.Count[2].ToString()) + "连抽";
            transform.Find("UserLotteryInfo/Text").GetComponent<Text>().text = string.Format("您今天还拥有{0}/{1}抽奖机会", getInfo.initInfo.topCount - getInfo.initInfo.currentCount, getInfo.initInfo.topCount);
            drawCost = getInfo.initInfo.LevPrice;
            drawCount = new int[getInfo.initInfo.Count.Length];
            for (int i = 0; i < drawCount.Length; i++)
            {
                drawCount[i] = int.Parse(getInfo.initInfo.Count[i].ToString());
            }
            currentCount = getInfo.initInfo.currentCount;
            totalCount = getInfo.initInfo.topCount;
            initInfo = true;
        }

        /// <summary>
        /// Clones one row per history entry and moves each clone to the top, so the last entry in
        /// the list ends up first. GetChild(0) is the template only for the first clone, and each
        /// later clone copies the row placed first just before it.
        /// </summary>
        void GetHistoryInfoListen(IEvent evt)
        {
            RouletteInitHistoryEvent getInfo = evt as RouletteInitHistoryEvent;
            for (int i = 0; i < getInfo.historyList.Count; i++)
            {
                GameObject item = GameObject.Instantiate(itemGrid.transform.GetChild(0).gameObject);
                item.transform.parent = itemGrid.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                RewardItem resultItem = item.GetComponent<RewardItem>();
                if (resultItem == null)
                {
                    resultItem = item.AddComponent<RewardItem>();
                }
                resultItem.gameObject.name = "gold";

                resultItem.Init(getInfo.historyList[i]);
                resultItem.transform.SetAsFirstSibling();
                if (itemGrid.transform.childCount > 1)
                {
                    // Gives the new row the opposite shade of the row now below it, because the
                    // neighbour's dark flag is passed as "light"; this makes rows alternate.
                    resultItem.SetImageDarkAndLight(itemGrid.transform.GetChild(1).GetComponent<RewardItem>().isDrakImageEnable());
                }
                item.gameObject.SetActive(true);
            }

            // Content height counts at most 20 rows at 112 each plus 360; for example, 5 rows give
            // 5 × 112 + 360 = 920.
            int count = (itemGrid.transform.childCount > 20 ? 20 : itemGrid.transform.childCount);
            scrollRect.content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, count * 112 + 360);
            initHistory = true;
        }

        void Update()
        {
            // The body runs only every 30th frame, so a 10-entry batch takes about 300 frames to
            // reveal.
            if (Time.frameCount % 30 != 0) return;
            if (startPushing && items != null && items.Count > 0)
            {
                var result = items.Dequeue();
                result.transform.SetAsFirstSibling();
                // Alternates the shade against the row below, in the same way as the history list.
                if (itemGrid.transform.childCount > 1)
                {
                    result.SetImageDarkAndLight(itemGrid.transform.GetChild(1).GetComponent<RewardItem>().isDrakImageEnable());
                }
                result.gameObject.SetActive(true);
                int count = (itemGrid.transform.childCount > 20 ? 20 : itemGrid.transform.childCount);
                scrollRect.content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, count * 112 + 300);
                // Once there are more than 20 rows, whichever row was pushed down to index 20 is
                // hidden.
                if (itemGrid.transform.childCount > 20)
                {
                    itemGrid.transform.GetChild(20).gameObject.SetActive(false);
                }
                if (items.Count == 0)
                {
                    startPushing = false;
                }
            }
        }

        /// <summary>
        /// The diamond check uses the single-draw price; the count check blocks once used draws
        /// reach the cap, for example 30 of 30.
        /// </summary>
        public void BtnStartClick()
        {
            if(GameController.Instance.UserContent.Detail.Diamond < drawCost[0])
            {
                PopMessageView.Instance.ShowPopMessage("你的钻石不足",1);
                return;
            }
            if(totalCount <= currentCount)
            {
                PopMessageView.Instance.ShowPopMessage("你的抽奖次数不足", 1);
                return;
            }
            if (state == RunState.Stoped)
            {
                RequsetDraw(0);
                state = RunState.Rotating;
            }
        }

        public void BtnDraw10Click()
        {
            if (GameController.Instance.UserContent.Detail.Diamond < drawCost[1])
            {
                PopMessageView.Instance.ShowPopMessage("你的钻石不足", 1);
                return;
            }
            // Blocks unless the batch stays under the cap: with a cap of 50, 40 used and 10 per
            // batch, 50 ≤ 50 refuses the draw.
            if (totalCount <= currentCount + drawCount[1])
            {
                PopMessageView.Instance.ShowPopMessage("你的抽奖次数不足", 1);
                return;
            }
            if (state == RunState.Stoped)
            {
                RequsetDraw(1);
                state = RunState.Rotating;
            }
        }

        public void BtnDraw50Click()
        {
            if (GameController.Instance.UserContent.Detail.Diamond < drawCost[2])
            {
                PopMessageView.Instance.ShowPopMessage("你的钻石不足", 1);
                return;
            }
            if (totalCount <= currentCount+ drawCount[2])
            {
                PopMessageView.Instance.ShowPopMessage("你的抽奖次数不足", 1);
                return;
            }
            if (state == RunState.Stoped)
            {
                RequsetDraw(2);
                state = RunState.Rotating;
            }
        }

        /// <summary>
        /// An empty reply is ignored. Otherwise the wheel stops on the last entry's area, every
        /// entry is queued as a hidden row, and the counter and balance are refreshed before the
        /// spin starts.
        /// </summary>
        public void DrawResultListen(IEvent evt)
        {
            RouletteDrawEndEvent getInfo = evt as RouletteDrawEndEvent;
            if (getInfo.dataList.Count == 0) return;
            MSG_ZHUANPAN_DATA drawData = getInfo.dataList[getInfo.dataList.Count - 1];
            selectedReward = drawData.areaIndex;
            for(int i=0;i<getInfo.dataList.Count;i++)
            {
                AddRewardItem(getInfo.dataList[i], i);
            }
            SetToken();
            currentCount += getInfo.dataList.Count;
            transform.Find("UserLotteryInfo/Text").GetComponent<Text>().text = string.Format("您今天还拥有{0}/{1}抽奖机会", totalCount - currentCount, totalCount);
            RotateStart();
        }

        /// <summary>
        /// The spin phases are timed from startTime, so it must be set before the coroutine starts.
        /// </summary>
        public void RotateStart()
        {
            startTime = Time.time;
            state = RunState.Rotating;
            StartCoroutine(Rotating());
        }

        /// <summary>
        /// Each frame turns the wheel by −speed × deltaTime × 2 on z, so the actual rate is twice
        /// the interpolated speed. The background copies the pan's rotation on every step. Only the
        /// first two phases stop early if state becomes Stoped.
        /// </summary>
        IEnumerator Rotating()
        {
            float drainingTime = Time.time - startTime;
            // The integer overload of Random.Range returns 0 to 21, the offset in degrees at which
            // the wheel will stop past the sector centre.
            value = UnityEngine.Random.Range(0, 22);

            // With decelerateTime at 1.4, value 10 gives 370 / 1.4 ≈ 264.3. Because the final ramp
            // is linear, that phase then covers about tempSpeed × decelerateTime = 360 + value
            // degrees once the doubling is counted.
            float tempSpeed = (360 + value) / decelerateTime;

            while (startTime + accelerateTime >= Time.time)
            {
                drainingTime = Time.time - startTime;
                panPart.Rotate(new Vector3(0, 0, -Mathf.Lerp(0, maxSpeed, drainingTime / accelerateTime)) * Time.deltaTime * 2);
                panBg.rotation = panPart.rotation;
                if (state == RunState.Stoped)
                {
                    yield break;
                }
                yield return new WaitForEndOfFrame();
            }
            
            while (startTime + accelerateTime + rotatingTime >= Time.time)
            {
                drainingTime = Time.time - (startTime + accelerateTime);
                panPart.Rotate(new Vector3(0, 0, -Mathf.Lerp(maxSpeed, tempSpeed, drainingTime / rotatingTime)) * Time.deltaTime * 2);
                panBg.rotation = panPart.rotation;
                if (state == RunState.Stoped)
                {
                    yield break;
                }
                yield return new WaitForEndOfFrame();
            }
            // Centre of the chosen sector; for sector 2 this is 270 + 22.5 = 292.5.
            float max = rewardParts[selectedReward] + ((360 / 8) / 2f) ;
            bool isBigger = false;
            bool isSmaller = false;
            // Spins at tempSpeed until z has been above the centre and then drops below it, so the
            // last crossing point is the centre, reached while turning in the negative direction.
            while (!isBigger || !isSmaller)
            {
                panPart.Rotate(0, 0, -tempSpeed * Time.deltaTime * 2);
                panBg.rotation = panPart.rotation;
                if (!isBigger)
                {
                    if (panBg.eulerAngles.z > max)
                    {
                        isBigger = true;
                    }
                }
                if (isBigger && !isSmaller)
                {
                    if (panBg.eulerAngles.z < max)
                    {
                        isSmaller = true;
                    }
                }
                yield return new WaitForEndOfFrame();
            }
            float endRotateTime = Time.time;
            // Slows linearly to zero, adding roughly one full turn plus value degrees beyond the
            // centre, which leaves the pointer inside the chosen 45° sector.
            while (endRotateTime + decelerateTime >= Time.time)
            {
                panPart.Rotate(0, 0, -Mathf.Lerp(tempSpeed, 0, (Time.time - endRotateTime) / decelerateTime) * Time.deltaTime * 2);
                panBg.rotation = panPart.rotation;
                yield return new WaitForEndOfFrame();
            }
            // After the wheel halts, the state moves to Waiting for the flash, and Update starts
            // revealing queued rows.
            state = RunState.Waiting;
            StartCoroutine(RewardAnime());
            startPushing = true;
        }

        /// <summary>
        /// Toggles the sector's LightButtom every 30 frames over 100 frames (on for 1–29, off
        /// 30–59, on 60–89, off 90–100). It then turns the light off and sets state to Stoped,
        /// which lets the buttons draw again. If state turns Rotating meanwhile, it turns the light
        /// off and ends early.
        /// </summary>
        IEnumerator RewardAnime()
        {
            int time = 0;
            while (time < 100)
            {
                time++;
                int temp = time / 30 % 2;
                panPart.Find("Part" + selectedReward + "/LightButtom").gameObject.SetActive(temp == 0);
                if(state == RunState.Rotating)
                {
                    panPart.Find("Part" + selectedReward + "/LightButtom").gameObject.SetActive(false);
                    yield break;
                }
                yield return new WaitForEndOfFrame();
            }
            panPart.Find("Part" + selectedReward + "/LightButtom").gameObject.SetActive(false);
            state = RunState.Stoped;
        }

        /// <summary>
        /// Below 41 children, a hidden clone of the top row is added; from 41 on, existing rows are
        /// reused instead. Either way the row stays inactive until Update reveals it, and a
        /// negative index is treated as 0.
        /// </summary>
        public void AddRewardItem(MSG_ZHUANPAN_DATA data,int index)
        {
            if (index < 0)
            {
                index = 0;
            }
            RewardItem resultItem = null;
            if(itemGrid.transform.childCount < 41)
            {
                GameObject item = GameObject.Instantiate(itemGrid.transform.GetChild(0).gameObject);
                item.gameObject.SetActive(false);
                item.transform.parent = itemGrid.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                resultItem = item.GetComponent<RewardItem>();
                if (resultItem == null)
                {
                    resultItem = item.AddComponent<RewardItem>();
                }
            }
            else
            {
                // Rows are reused counting back from the bottom, so a batch of n takes the last n
                // rows, wrapping round when n exceeds the row count.
                index = index % itemGrid.transform.childCount;
                resultItem = itemGrid.transform.GetChild(itemGrid.transform.childCount - 1 - index).GetComponent<RewardItem>();
                if (resultItem == null)
                {
                    resultItem = itemGrid.transform.GetChild(itemGrid.transform.childCount - 1 - index).gameObject.AddComponent<RewardItem>();
                }
                resultItem.gameObject.SetActive(false);
            }
            resultItem.gameObject.name = "gold";

            resultItem.Init(data);

            items.Enqueue(resultItem);
            
        }

        /// <summary>
        /// Same as the overload above, except that at 41 or more children it reuses the row at the
        /// given index counted from the top.
        /// </summary>
        public void AddRewardItem(MSG_ZHUANPAN_History_Data data, int index)
        {
            if (index < 0)
            {
                index = 0;
            }
            RewardItem resultItem = null;
            if (itemGrid.transform.childCount < 41)
            {
                GameObject item = GameObject.Instantiate(itemGrid.transform.GetChild(0).gameObject);
                item.gameObject.SetActive(false);
                item.transform.parent = itemGrid.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                resultItem = item.GetComponent<RewardItem>();
                if (resultItem == null)
                {
                    resultItem = item.AddComponent<RewardItem>();
                }
            }
            else
            {
                resultItem = itemGrid.transform.GetChild(index).GetComponent<RewardItem>();
                if (resultItem == null)
                {
                    resultItem = itemGrid.transform.GetChild(index).gameObject.AddComponent<RewardItem>();
                }
                resultItem.gameObject.SetActive(false);
            }
            resultItem.gameObject.name = "gold";


            resultItem.Init(data);

            items.Enqueue(resultItem);
        }

        /// <summary>
        /// Fades every graphic to 0 over 0.3 s and attaches CloseAction to each fade's completion,
        /// so the panel is deactivated when the fades finish.
        /// </summary>
        public void Close()
        {
            foreach (var graph in gameObject.GetComponentsInChildren<MaskableGraphic>())
            {
                graph.DOFade(0, 0.3f).OnComplete(CloseAction);
            }
        }

        void CloseAction()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns sprite "rotateImg" plus the id from "hall/others" when the id divided by 10 is 0
        /// (0–9 for non-negative ids); for other ids it returns null.
        /// </summary>
        public Sprite GetItemPath(int count)
        {
            if(count/10 == 0)
            {
                return HNSingleton<ResourceCacheManager>.Instance.GetSprite("rotateImg" + count%10, "hall/others");
            }
            else
            {
                return null;
            }
        }
    }
}
