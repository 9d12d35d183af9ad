/*
 * Runs a cascading slot table on a grid of 5 columns by 3 rows. It sends spin and free-spin
 * requests through GameLogicTable and receives each result as an event. It then spins the
 * ImageLoop reels, blinks the winning lines, removes the marked cells and drops new symbols in
 * with ImageDrop objects, until a result has nothing left to remove. Cells are addressed as
 * row*5+column, and the value 255 marks a cell to remove. Coroutines chain these steps, and the
 * continueRemove flag holds a continuation result until the line display has finished; GameState,
 * the money fields and freeGameTime are shared across all of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;
using Tools;
using EventHandleModel;

namespace XSHZ
{
    public class GameManager : MonoBehaviour
    {
        #region -- 属性变量 --
        //摇奖间隔 和 图片滚动间隔时间
        public float delay;
        /// <summary>
        /// Copied into every ImageLoop at the start of each spin.
        /// </summary>
        public float speed;
        public int loopTime;
        /// <summary>
        /// Used both as the fall time handed to each ImageDrop and as the wait before the reels are
        /// shown again, so the two finish together; it must be above the 0.4 s that ImageDrop.Drop
        /// subtracts.
        /// </summary>
        public float dropTime;
        public AudioClip bgMusic;

        /// <summary>
        /// Static and shared by every coroutine here; ToggleValueChange only starts an automatic
        /// spin while it is Wait.
        /// </summary>
        public static GameState GameState;

        /// <summary>
        /// False for a fresh spin, which starts the reels; true for a follow-up result, which waits
        /// for continueRemove and then runs the elimination.
        /// </summary>
        private bool isContinue;

        private int currentSelectedBetValue;

        /// <summary>
        /// Only y is used, as the row pitch when drop items are placed; three rows of 250 equal the
        /// 750 fall height in ImageDrop.
        /// </summary>
        private Vector2 cellSize = new Vector2(277f, 250f);

        //上次请求摇奖的时间
        private float lastRuquestSpinTime;


        //记录消除矩阵和上一轮奖图矩阵
        public int[] matrixImageResultLastRound;
        //当前矩阵的结果
        public int[] matrixImageResult;
        //记录消除矩阵
        public int[] matrixEliminate;
        //记录上一轮消除的矩阵
        public int[] matrixEliminateLastRound;
        //中奖线，一个一位数组，大于零表示中奖，大小表示中奖物件数。
        public int[] matrixLines;
        //中奖金额
        public long iWinMoney;
        /// <summary>
        /// iWinMoney cut down to int for the win panels.
        /// </summary>
        public int _ShowMoney;
        //累计金额
        private long accumulateMoney;
        //当前金额
        public long currentMoney;
        //服务器返回金额
        public long serverMoney;

        /// <summary>
        /// Reels in grid order: entries 0–4 form a hidden row above the grid, and entry index+5
        /// shows result cell index, so code below expects at least 20 of them.
        /// </summary>
        private ImageLoop[] imageLoops;

        /// <summary>
        /// One drop item per visible cell, indexed row*5+column like the result matrices.
        /// </summary>
        private ImageDrop[] imageDrops;

        /// <summary>
        /// Indexed like the result matrices; while lines are shown, a mask is active over each cell
        /// that is not going to be removed.
        /// </summary>
        private Image[] imageMasks;

        //服务器数据 第10位为0说明当前不是免费 不为0代表当前是免费(免费个数)
        public byte timeToFree;
        
        //免费次数
        public int freeGameTime;

        //未中奖，小奖，大奖
        public int rewardType;

        //是否可以消除
        private bool continueRemove = false;

        private static Tools.CallBack zu;
        private Transform GamePanel;
        private Transform UIPanel;
        //中奖线
        private Transform LinePanel;
        //中奖线ID
        private Transform LineIdPanel;
        //帮助界面
        private Transform HelpPanel;
        //中奖动画
        private AnimeWin WinPanel;
        //大奖动画
        private AnimeBigWin BigWinPanel;
        //路过动画
        private SkeletonGraphic ZhongYiAnime;

        private FreeSpinePanel FreeSpinePanel;
        //百搭变身闪动图片
        public GameObject blashObj;

        private DynamicMoney showMoney;
        private Toggle isAuto;
        private Button buttonStart;
        private Text rewardMoney;
        private Text betValue;
        private Text totalBetValue;

        /// <summary>
        /// Cloned by ShowFlagAnime when a cell has no usable flag child.
        /// </summary>
        private SkeletonGraphic _flagAnimeTemplate;
        public ImageResources imageResource;
        public AudioManager audioManager;
        /// <summary>
        /// Counts free-spin requests, only for logging.
        /// </summary>
        private int totalNum;


        //单例实例
        private static GameManager instance = null;
        public static GameManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // Off the main thread, the scene lookup is queued to run on the main thread,
                    // so this call returns whatever instance held before that lookup runs.
                    if (Loom.CheckIfMainThread())//主线程
                    {
                        instance = GameObject.Find("NewWaterMarginUI").GetComponent<GameManager>();
                    }
                    else
                    {
                        Loom.DispatchToMainThread(delegate ()
                        {
                            instance = GameObject.Find("NewWaterMarginUI").GetComponent<GameManager>();
                        });
                    }
                }
                return instance;
            }
        }

        public int CurrentSelectedBetValue
        {
            get
            {
                return currentSelectedBetValue;
            }

            set
            {
                // The setter also rewrites both bet labels, so it needs the references that Awake
                // binds.
                currentSelectedBetValue = value;
                betValue.text = value.ToString();
                totalBetValue.text = (value * GameConfig.LineCount).ToString();
            }
        }
        #endregion

        #region -- MonoBehaviour --

        void Awake()
        {
            // Every reference is found by path under this object; a missing path makes the
            // GetComponent call in Bind throw.
            GamePanel = Bind<Transform>("Canvas/Root/GamePanel");
            UIPanel = Bind<Transform>("Canvas/Root/UIPanel");
            HelpPanel = Bind<Transform>("Canvas/Root/PopPanel/RulePanel");
            LinePanel = Bind<Transform>("Canvas/Root/GamePanel/LineShows/Lines");
            LineIdPanel = Bind<Transform>("Canvas/Root/GamePanel/LineShows/Numbers");
            WinPanel = Bind<AnimeWin>("Canvas/Root/AnimePanel/WinAnime");
            BigWinPanel = Bind<AnimeBigWin>("Canvas/Root/AnimePanel/BigWinAnime");
            ZhongYiAnime = Bind<SkeletonGraphic>("Canvas/Root/AnimePanel/ZhongyiAnime");
            FreeSpinePanel = Bind<FreeSpinePanel>("Canvas/Root/UIPanel/FreeSpine");
            imageLoops = (GamePanel.FindChild("Games/ShowView/Grid")).GetComponentsInChildren<ImageLoop>();
            imageDrops = GamePanel.FindChild("Games/ShowView/DropGrid").GetComponentsInChildren<ImageDrop>();
            imageMasks = GamePanel.FindChild("Games/ShowView/MaskGrid").GetComponentsInChildren<Image>();
            showMoney = UIPanel.FindChild("Users/UserInfo/MoneyText").GetComponent<DynamicMoney>();
            rewardMoney = UIPanel.FindChild("Users/ShowInfos/GainScore/WinValue").GetComponent<Text>();
            betValue = UIPanel.FindChild("Users/ShowInfos/PerScore/BetValue").GetComponent<Text>();
            totalBetValue = UIPanel.FindChild("Users/ShowInfos/TotalScore/BetTotalValue").GetComponent<Text>();
            buttonStart = UIPanel.FindChild("Users/ShowInfos/ButtonStart").GetComponent<Button>();
            isAuto = UIPanel.FindChild("Users/ShowInfos/ButtonAuto").GetComponent<Toggle>();
            _flagAnimeTemplate = Bind<SkeletonGraphic>("Canvas/Root/AnimePanel/FlagAnime/FlagTemplate");
            // The game-info request is sent only after every reference is bound, so handlers
            // reached later find them set.
            GameLogicTable.Instance.SendGameInfo();
            GameLogicTable.Instance.ToString();
            // Masks stay hidden until ShowLineResult turns them on for non-removed cells.
            foreach (var img in imageMasks)
            {
                img.gameObject.SetActive(false);
            }
            audioManager.audioResource = imageResource;
            GameState = GameState.Wait;
            audioManager.PlayBGM(bgMusic);
        }
        private void OnEnable()
        {
            // These three listeners are paired with RemoveListener, which runs on both disable and
            // destroy.
            EventCenter.Instance.AddEventListener(GameEventID.RecieveResultEvent, OnResultRecived);
            EventCenter.Instance.AddEventListener(GameEventID.InitEvent, InitUI);
            EventCenter.Instance.AddEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
        }
        void OnDisable()
        {
            RemoveListener();
        }
        void RemoveListener()
        {
            // The event center may already be gone during teardown; in that case there is nothing
            // to unregister.
            if (EventCenter.Instance == null)
            {
                return;
            }
            EventCenter.Instance.RemoveEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            EventCenter.Instance.RemoveEventListener(GameEventID.RecieveResultEvent, OnResultRecived);
            EventCenter.Instance.RemoveEventListener(GameEventID.InitEvent, InitUI);
        }

        /// <summary>
        /// 接受到服务器退出游戏的请求
        /// </summary>
        /// <param name="evt"></param>
        void OnQuitGameEvent(EventHandleModel.IEvent evt)
        {
            RoomInterface.NotifyCallGameQuitEvent e = evt as RoomInterface.NotifyCallGameQuitEvent;
            try
            {
                // A quit notice is acted on only when its game id matches the id of the current
                // room connection.
                if (e != null && e.GameNameID == ClientPlat.RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuitGame(e.NextState);
                }
            }
            catch (System.Exception)
            {
                QuitGame(e.NextState);
            }
        }
        /// <summary>
        /// 正常退出游戏
        /// </summary>
        /// <param name="nextState"></param>
        void QuitGame(BLMGameRunState nextState)
        {
            // DestroyThisGame is handed over as the callback that runs once the room has handled
            // the quit.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, nextState);
        }
        void DestroyThisGame()
        {
            GameLogicTable.Instance.DestroySelf();
        }

        void OnDestroy()
        {
            // Cleared so that the next Instance access searches the scene again instead of
            // returning a destroyed component.
            instance = null;
            RemoveListener();
        }

        //初始化UI
        void InitUI(EventHandleModel.IEvent evt)
        {
            // The help page has 10 icons with 3 payout texts each, read from TotalBets[i*3+j]; for
            // example, icon 2, text 1 reads index 7, so TotalBets needs at least 30 entries.
            Transform contents1 = HelpPanel.FindChild("Scroll View").GetComponent<ScrollRect>().content.FindChild("Page1");
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    contents1.FindChild("Icon_" + i + "/Bet/Text" + j).
                        GetComponent<Text>().text = GameConfig.TotalBets[i * 3 + j].ToString();
                }
            }
            // The init event carries the starting balance, which UIInit then shows.
            currentMoney = (evt as GameInitResult).money;
            // Going through the property also refreshes the bet and total-bet labels.
            CurrentSelectedBetValue = GameConfig.MinScore;
            UIInit();
        }

        //初始化UI
        void UIInit()
        {
            var detail = GameController.Instance.UserContent.Detail;
            Sprite iconSprite = UserInterface.UserInfo.UserLogoIconByLogoId((int)detail.LogoID);
            Transform userInfo = UIPanel.FindChild("Users/UserInfo");
            userInfo.FindChild("HeadIcon").GetComponent<Image>().sprite = iconSprite;
            userInfo.FindChild("Name").GetComponent<Text>().text = detail.NickName;
            // The crown is shown only when the user holds the special-name permission.
            userInfo.FindChild("Crown").gameObject.SetActive(GameController.Instance.UserContent.RequestPremission(UserInterface.VipPermission.kSpecialShowName));
            showMoney.InitMoney(currentMoney);
            UIPanel.FindChild("Users/ShowInfos/PerScore/BetValue").GetComponent<Text>().text = CurrentSelectedBetValue.ToString();
            UIPanel.FindChild("Users/ShowInfos/TotalScore/BetTotalValue").GetComponent<Text>().text = (CurrentSelectedBetValue * GameConfig.LineCount) + string.Empty;
            UIPanel.FindChild("Users/ShowInfos/GainScore/WinValue").GetComponent<Text>().text = "0";
        }
        
        //消除物品及广告动画完成后 进行另一轮
        private void GameEnd()
        {
            // Runs only when a result had nothing left to remove, so the cascade for this spin is
            // over.
            buttonStart.interactable = true;
            if (freeGameTime == 0)
            {
                // The win total is reset only when no free spins remain, so wins keep adding up
                // across a run of free spins.
                accumulateMoney = 0;
                FreeSpinePanel.gameObject.SetActive(false);
            }
            if (freeGameTime > 0)
            {
                Debug.Log("进行免费消除还剩下" + freeGameTime + "次");
                // Post-decrement: with freeGameTime 3, the panel shows 3 and the field becomes 2
                // before the free request goes out.
                FreeSpinePanel.Show(freeGameTime--);
                StartCoroutine(RequestFreeRoll());
            }
            else
            {
                if (isAuto.isOn)
                {
                    Debug.Log(Time.realtimeSinceStartup);
                    // Auto mode chains the next paid spin after 0.5 s; it is refused there if the
                    // balance is too low.
                    StartCoroutine(RequestRoll(0.5f));
                }
            }
        }

        /// <summary>
        ///  请求免费摇奖
        /// </summary>
        /// <returns></returns>
        IEnumerator RequestFreeRoll()
        {
            // Unlike RequestRoll, a free spin deducts no bet; it only refreshes the balance
            // display before sending the request.
            yield return new WaitForSeconds(0.5f);
            buttonStart.interactable = false;
            showMoney.InitMoney(currentMoney);
            totalNum++;
            Debug.Log("第" + totalNum + "发送免费次数");
            audioManager.PlayStart();
            GameLogicTable.Instance.SendData(GameProtocol.ASS_BE_INTO_FREE);
        }


        /// <summary>
        /// 请求摇奖
        /// </summary>
        /// <returns></returns>
        IEnumerator RequestRoll(float time)
        {
            yield return new WaitForSeconds(time);
            // The full cost is bet times LineCount; the request is refused if the balance is
            // short, the button stays interactable and the table waits again.
            if (currentMoney < CurrentSelectedBetValue * GameConfig.LineCount)
            {
                //提示钱不够
                PopMessageView.Instance.ShowPopMessage("您当前的金钱不足");
                GameState = GameState.Wait;
                yield break;
            }
            else
            {
                buttonStart.interactable = false;
                // The bet is deducted locally for immediate display; ShowResult later replaces
                // currentMoney with the server's balance.
                currentMoney = currentMoney - CurrentSelectedBetValue * GameConfig.LineCount;
                showMoney.InitMoney(currentMoney);
                rewardMoney.text = "0";
                audioManager.PlayStart();
                GameLogicTable.Instance.SendData(GameProtocol.ASS_BE_GAME_BEGIN,
                    CurrentSelectedBetValue * GameConfig.LineCount);
            }
        }

        #endregion

        #region --Button Action

        //自动按钮值改变
        public void ToggleValueChange(bool value)
        {
            audioManager.PlayButtonAudio();
            if (isAuto.isOn && GameState == GameState.Wait)
            {
                ButtonSpin();
            }
        }

        //旋转
        public void ButtonSpin()
        {
            Debug.Log(Time.realtimeSinceStartup);
            audioManager.PlayButtonAudio();
            if (Time.realtimeSinceStartup - lastRuquestSpinTime < 1.5f && GameState != GameState.Wait)
                Debug.Log("在1.5秒内已经请求过摇奖或当前状态不为等待");
            else
            {
                GameState = GameState.Start;
                lastRuquestSpinTime = Time.realtimeSinceStartup;
                StartCoroutine(RequestRoll(0f));
            }

        }
        //帮助
        public void ButtonHelp()
        {
            HelpPanel.gameObject.SetActive(!HelpPanel.gameObject.activeSelf);
        }
        //退出
        public void ButtonExit()
        {
            CellInteraction.PopGameSetting.ShowOptions(null);
        }

        //调试用通知大奖领奖界面
        public void ButtonTest()
        {
            BigWinPanel.addMoney = 10000;
            BigWinPanel.Show();
        }
        #endregion

        //收到数据结果 并进行png消除  消除时先进行动画播放再动画播放完播放消除动画 
        public void OnResultRecived(EventHandleModel.IEvent evt)
        {
            // Each result overwrites the LastRound arrays. matrixEliminate and matrixImageResult
            // keep the grid whose lines were last shown, so Eliminate can still remove those cells
            // while StartDrop draws the new grid from the LastRound arrays.
            var data = (evt as GameRollResult).data;
            isContinue = (evt as GameRollResult).isContinue;
            matrixImageResultLastRound = ByteToInt(data.iTypeImgid);
            matrixEliminateLastRound = ByteToInt(data.iRemoveImgid);
            matrixLines = data.iLine;
            iWinMoney = data.iWinMoney;
            serverMoney = data.lUserMoney;
            freeGameTime = data.iFreeGames;
            rewardType = data.iPondType;
            timeToFree = data.byIsFirstIntoFree;
            Debug.Log("收到服务器数据");
            // A negative win combined with a nonzero reward type is treated as bad data: the
            // result is dropped and the table returns to Wait.
            if (iWinMoney < 0 && rewardType != 0)
            {
                Debug.Log("服务器数据错误");
                GameState = GameState.Wait;
                return;
            }

            if (!isContinue)
            {
                //先进行转动
                StartLoop(matrixImageResultLastRound);
                // 2.5 s covers the reel spin before results are shown.
                StartCoroutine(ShowResult(2.5f));
            }
            else
            {
                // A follow-up result may arrive before the line blink has finished, so elimination
                // waits until ShowLineResult or FreeTimeDeleteLine sets continueRemove.
                StartCoroutine(WaitForEliminate());
            }
        }
        public void StartLoop(int[] result)
        {
            DestoryFlagImmediate();
            GameState = GameState.Rolling;
            audioManager.PlayRoll();
            // Each reel gets its target symbol and starts after (i % 5) * delay seconds; for
            // example, with delay 0.1, column 3 starts 0.3 s after column 0.
            for (int i = 0; i < imageLoops.Length; i++)
            {
                //设置速度
                imageLoops[i].speed = speed;
                //设置摇到第零列的图片
                if (result != null && i >= 5 && i < 20)  //前一列为看不见的 第一行看不见的
                {
                    imageLoops[i].selectImageIndex = result[i - 5];
                }
                else
                {
                    // The hidden row, and every reel when result is null, gets a random symbol.
                    imageLoops[i].selectImageIndex = Random.Range(0, imageResource.spriteCount - 1);
                }
                //开始摇奖
                imageLoops[i].StartLoop(loopTime, (i % 5) * delay);
            }
        }
        IEnumerator WaitForEliminate()
        {
            float waitTime = 0f;
            Debug.Log("等待进行消除");
            // Polls once per frame until the line display sets the flag.
            while (!continueRemove)
            {
                waitTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            Debug.Log("开始进行消除");
            Eliminate();
        }
        //开始消除以及显示PNG动画 消除、Drop、摇奖 、广告动画
        public void Eliminate()
        {
            // Grows by 0.2 s for each removed cell, so the removals play one after another and the
            // drop starts after the last one.
            float timeToDrop = 0f;

            Debug.Log("消除矩阵");
            // Masks are cleared before the removal animations play.
            for (int i = 0; i < matrixEliminate.Length; i++)
            {
                imageMasks[i].gameObject.SetActive(false);
            }
            //打印消除之后的消除矩阵 值为255即为消除 （0-9）种有效值
            for (int i = 0; i < 3; i++)
            {
                string log = string.Empty;
                for (int j = 0; j < 5; j++)
                {
                    int temp = j + i * 5;
                    log += ((matrixEliminate[temp] == 255) ? "1" : "0") + " ";
                }
                Debug.Log(log);
            }

            // Goes column by column and top to bottom within a column; with three marked cells,
            // they flash at 0, 0.2 and 0.4 s and the drop starts at 0.6 s.
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    int index = 5 * j + i;
                    //找到需要消除的物体
                    if (matrixEliminate[index] == 255)
                    {
                        //  消除物件的闪烁动画
                        imageLoops[index + 5].Hide(timeToDrop);
                        // The flash uses the symbol from the previous grid, matrixImageResult,
                        // because that is the symbol being removed.
                        StartCoroutine(AnimeSpriteBlash(matrixImageResult[index],
                            imageLoops[index + 5].transform, timeToDrop));
                        timeToDrop += 0.2f;
                    }
                }
            }
            //进行图片下落 和 移入
            StartCoroutine(Drop(timeToDrop));
        }

        IEnumerator AnimeSpriteBlash(int spriteId, Transform pos, float delay)
        {
            // Waits for this cell's turn in the sequence built by Eliminate.
            yield return new WaitForSeconds(delay);
            //去头部百搭变身闪动图片
            if (spriteId == 10 && pos.childCount > 0)
            {
                // Symbol 10 can carry an overlay child on its reel, which is removed together with
                // the symbol.
                Destroy(pos.GetChild(0).gameObject);
            }
            GameObject temp = Instantiate(blashObj);
            temp.transform.parent = blashObj.transform.parent;
            temp.transform.localScale = Vector3.one;
            temp.transform.position = pos.position;
            // SplitSprite holds two halves for each symbol: the upper half at 2*id and the lower
            // half at 2*id+1.
            temp.transform.FindChild("Image_Up").GetComponent<Image>().sprite = imageResource.SplitSprite[2 * spriteId];
            temp.transform.FindChild("Image_Down").GetComponent<Image>().sprite = imageResource.SplitSprite[2 * spriteId + 1];
            temp.gameObject.SetActive(true);
            audioManager.PlayXiaoChu();
            // The flash object removes itself after 1 s.
            Destroy(temp, 1f);
        }

        IEnumerator Drop(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            StartDrop();
        }

        //遮罩消除之后 掉落及摇出新图片
        public void StartDrop()
        {
            //初始化下落物件的位置和开启遮罩
            RePositionDropItem();

            //为了方便此处遮罩和下落物件全部采用行列化位置，而为了摇动及外部交互采用线性数组。

            //每列的数据
            //按列进行遍历
            for (int i = 0; i < 5; i++)
            {
                // Builds a six-slot column: three virtual cells above the grid (0, never 255),
                // then rows 0–2. Only removed cells hold 255, so skipping them leaves survivors
                // and newcomers in falling order.
                int[] items = { 0, 0, 0, matrixEliminate[0 + i], matrixEliminate[5 + i], matrixEliminate[10 + i] };
                //开始从上往下降落的Y轴坐标
                //最顶部的数组下标为零 按照按照每行进行循环
                for (int j = 5, k = 2; j >= 0 && k >= 0; j--)
                {
                    if (items[j] != 255)
                    {
                        // k is the target row, filled from the bottom up. For example, if only row
                        // 2 is removed: row 1 (j=4) goes to k=2, row 0 (j=3) to k=1, and virtual
                        // j=2 to k=0.
                        ImageDrop temp = imageDrops[k * 5 + i];
                        temp.image.sprite = imageResource.SpriteCollection[matrixImageResultLastRound[i + k * 5]];
                        temp.image.enabled = true;
                        // Starting 750 - (j-k)*250 above the fixed end point means each item falls
                        // exactly the rows it moves; in the example above, every item falls 250.
                        temp.transform.localPosition
                            = temp.LocalPos - new Vector3(0, (j - k) * cellSize.y);
                        temp.Drop(dropTime);
                        // The loop ends once all three rows are filled, so unused virtual cells
                        // are skipped.
                        k--;
                    }
                }
            }
            //重置循环设置原始图片 因为原始图片为256*216的所以一般为下落完后替换
            for (int i = 5; i < 20; i++)
            {
                // Reels stay hidden behind the falling items and are set to the new grid so they
                // can show it once the drop ends.
                imageLoops[i].Hide();
                imageLoops[i].SetImage(imageResource.SpriteCollection[matrixImageResultLastRound[i - 5]]);

                //消除百搭变身的图片
                if (imageLoops[i].selectImageIndex == 10 && imageLoops[i].transform.childCount > 0)
                    Destroy(imageLoops[i].transform.GetChild(0).gameObject);
                // The overlay check above reads the old symbol index, so the index is overwritten
                // only after it.
                imageLoops[i].selectImageIndex = matrixImageResultLastRound[i - 5];
            }
            // Waits for the same dropTime after which every ImageDrop hides itself, and then the
            // reels take over.
            StartCoroutine(ShowResult(dropTime));
        }


        IEnumerator ShowResult(float delay)
        {
            yield return new WaitForSeconds(delay);
            //重置循环设置原始图片 因为原始图片为256*216的所以一般为下落完后替换
            for (int i = 5; i < 20; i++)
            {
                imageLoops[i].Show();
            }
            //进入免费的准备动画
            if (timeToFree == 1)
            {
                // timeToFree 1 marks entry into free spins and plays the intro first.
                yield return new WaitForSeconds(0.5f);
                audioManager.PlayZhongyi();
                Debug.Log("播放免费动画");
                FreeSpinePanel.Show(freeGameTime);
                ZhongYiAnime.transform.localPosition = Vector3.zero;
                ZhongYiAnime.gameObject.SetActive(true);
                ZhongYiAnime.AnimationState.SetAnimation(0, "in", false);
                // Waits 80 times the current frame's duration, then hides the intro.
                yield return new WaitForSeconds(Time.deltaTime * 80);
                ZhongYiAnime.gameObject.SetActive(false);
            }

            //判断是否为消除和中奖
            //若没有消除物件及未中奖那么重新开始进行摇奖 否则进行中奖消除
            if (rewardType == 0)
            {
                //没有消除
                if (matrixEliminateWithOutLine())
                {
                    // No paying line, but cells are still marked for removal: the cascade
                    // continues without blinking any lines.
                    StartCoroutine(FreeTimeDeleteLine());
                }
                else
                {
                    // Nothing won and nothing to remove, so the round is over.
                    GameState = GameState.Wait;
                    GameEnd();
                }
                yield break;
            }
            else if (rewardType == 1)
            {
                _ShowMoney = (int)iWinMoney;
                //播放消除线动画
                StartCoroutine(ShowLineResult(0));
                // The balance and total are updated before the panels, which show the same amount.
                ShowResult();
                yield return new WaitForSeconds(1f);
                audioManager.PlayWin();
                GameState = GameState.Reward;
                WinPanel.Show(_ShowMoney);
                yield return new WaitForSeconds(0.5f);
            }
            else if (rewardType == 2)
            {
                _ShowMoney = (int)iWinMoney;
                //播放消除线动画
                StartCoroutine(ShowLineResult(0));

                ShowResult();
                yield return new WaitForSeconds(1.2f);
                GameState = GameState.Reward;
                // Big wins use the same line display with longer waits; ShowLineResult adds
                // another 1.3 s before asking to continue.
                BigWinPanel.addMoney = _ShowMoney;
                BigWinPanel.Show();
                yield return new WaitForSeconds(0.1f);
                audioManager.PlayBigWin();
                yield return new WaitForSeconds(4f);
            }
        }
        /// <summary>
        /// Adds this result's win to the running total and takes the server balance as the new
        /// current balance.
        /// </summary>
        void ShowResult()
        {
            //显示结果
            accumulateMoney += iWinMoney;
            rewardMoney.text = accumulateMoney.ToString();
            currentMoney = serverMoney;
            Debug.Log("设置数据的值");
            Debug.Log(serverMoney);
            Debug.Log(accumulateMoney);
            showMoney.SetMoney(serverMoney);
        }
        /// <summary>
        /// 显示中奖线
        /// </summary>
        /// <param name="delay"></param>
        /// <returns></returns>
        IEnumerator ShowLineResult(float delay)
        {
            // Uses the latest result's lines and matrices, copying their references into the
            // fields that Eliminate reads.
            yield return new WaitForSeconds(delay);
            int[] tempLines = matrixLines;
            //设定消除图片
            matrixEliminate = matrixEliminateLastRound;
            matrixImageResult = matrixImageResultLastRound;
            // Reset first, so a continuation arriving during the blink waits in WaitForEliminate.
            continueRemove = false;
            GameState = GameState.ShowLines;
            int frame = 0;
            int loop = 4;

            //实现遮罩 显示中奖线
            for (int i = 0; i < matrixEliminate.Length; i++)
            {
                // Shades every cell that stays, leaving the removed cells visible.
                imageMasks[i].gameObject.SetActive(matrixEliminate[i] != 255);
            }
            audioManager.PlayLine();
            // Four phases of 20 frames each: phases 4 and 2 turn the winning lines (iLine > 0) and
            // their numbers on, and phases 3 and 1 turn them off, which gives two blinks.
            while (loop > 0)
            {
                while (frame < 20)
                {
                    if (loop % 2 == 0)
                    {
                        for (int i = 0; i < tempLines.Length; i++)
                        {
                            if (tempLines[i] > 0 && !LinePanel.GetChild(i).gameObject.activeSelf)
                            {
                                LinePanel.GetChild(i).gameObject.SetActive(true);
                                LineIdPanel.FindChild("Number_" + (i + 1) + "/Green").gameObject.SetActive(true);
                            }
                        }
                        frame++;
                        yield return new WaitForEndOfFrame();
                    }
                    else
                    {
                        for (int i = 0; i < tempLines.Length; i++)
                        {
                            if (LinePanel.GetChild(i).gameObject.activeSelf)
                            {
                                LinePanel.GetChild(i).gameObject.SetActive(false);
                                LineIdPanel.FindChild("Number_" + (i + 1) + "/Green").gameObject.SetActive(false);
                            }
                        }
                        frame++;
                        yield return new WaitForEndOfFrame();
                    }
                }
                frame = 0;
                loop--;
            }
            if (rewardType == 2)
            {
                yield return new WaitForSeconds(1.3f);
            }
            // Asks the server to continue the cascade; the flag is raised 0.2 s later so that
            // elimination can proceed.
            GameLogicTable.Instance.SendData(GameProtocol.ASS_BE_CONTINUE_REMOVE);

            yield return new WaitForSeconds(0.2f);
            Debug.Log("设置消除标志位");
            continueRemove = true;
        }
        private bool matrixEliminateWithOutLine()
        {
            // True if any cell of the latest result is marked 255.
            for (int i = 0; i < matrixEliminateLastRound.Length; i++)
            {
                if (matrixEliminateLastRound[i] == 255)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same hand-off as ShowLineResult without the line blink, used when cells are removed but
        /// no line pays.
        /// </summary>
        IEnumerator FreeTimeDeleteLine()
        {
            yield return new WaitForSeconds(0.1f);
            int[] tempLines = matrixLines;
            matrixEliminate = matrixEliminateLastRound;
            matrixImageResult = matrixImageResultLastRound;
            continueRemove = false;
            GameState = GameState.ShowLines;
            for (int i = 0; i < matrixEliminate.Length; i++)
            {
                imageMasks[i].gameObject.SetActive(matrixEliminate[i] != 255);
            }
            GameLogicTable.Instance.SendData(GameProtocol.ASS_BE_CONTINUE_REMOVE);

            yield return new WaitForSeconds(0.2f);
            Debug.Log("设置消除标志位");
            continueRemove = true;
        }

        /// <summary>
        /// 显示小图标动画
        /// </summary>
        /// <param name="trans"></param>
        public void ShowFlagAnime(Transform trans)
        {
            // A cell reuses an existing Spine child if it has one; otherwise a copy of the
            // template is placed under it.
            if (trans.childCount > 0 && trans.GetChild(0).GetComponent<SkeletonGraphic>() != null)
            {
                trans.GetChild(0).gameObject.SetActive(true);
                return;
            }
            //特别少见的情况有动画层次错误的情况，需重新生成Obj
            GameObject flag = Instantiate(_flagAnimeTemplate.gameObject) as GameObject;
            flag.transform.SetParent(trans);
            flag.transform.position = trans.position;
            flag.transform.localScale = Vector3.one;
            flag.gameObject.SetActive(true);
        }
        //立即销毁标签动画
        void DestoryFlagImmediate()
        {
            //查找所有标签
            foreach (var image in imageLoops)
            {
                // Removes every child of every reel, which covers flag animations and symbol-10
                // overlays.
                if (image.transform.childCount > 0)
                {
                    int temp = image.transform.childCount;//动态获取物件数
                    for (int i = temp - 1; i >= 0; --i)//倒序销毁
                        Destroy(image.transform.GetChild(i).gameObject);
                }
            }

        }


        //下落物件每次下落下落物件归于顶部初始位置
        void RePositionDropItem()
        {
            // Puts each drop item back at the top position captured in its Awake before StartDrop
            // offsets it.
            for (int i = 0; i < imageDrops.Length; i++)
            {
                imageDrops[i].transform.localPosition = imageDrops[i].LocalPos;
            }
        }

        //属性设置
        T Bind<T>(string path)
        {
            // Resolves the path relative to this object and logs it first, so a failed lookup can
            // be traced.
            Debug.Log(path);
            return transform.FindChild(path).GetComponent<T>();
        }
        T Bind<T>(Transform trans, string path)
        {
            return trans.FindChild(path).GetComponent<T>();
        }
        //将字节型数组改为整形数组
        int[] ByteToInt(byte[] origions)
        {
            // Widens each byte to an int into a new array, so every result gets its own arrays.
            int[] origin = new int[origions.Length];
            for (int i = 0; i < origions.Length; i++)
            {
                origin[i] = origions[i];
            }
            return origin;
        }
    }
}
