/*
 * Drives the fishing table's on-screen layer. It holds the six shooting platforms and the scene
 * camera used by FishGameManager, and toggles fish locking, rapid fire and auto fire, writing
 * their state into FishManager, InputManager and GameConfig. After a catch, initCoins starts a
 * coroutine that spawns coins, a score popup and sometimes a coin pillar, then adds the money a
 * second later. Sweep results from the server are queued and scrolled across the global banner one
 * at a time. The super-user button and the sweep queue are fed by events it listens to only while
 * enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using UserInterface;

namespace EastSeaCatching
{

    public class FishGameUI : MonoBehaviour
    {
        private const float tipsShowTime = 4f;
        public static FishGameUI instance;
        public Camera sceneCamera;

        public Transform ScoreList;

        public Sprite[] coins;

        public GameObject settingPanel;
        public GameObject superPanel;
        public Text Text_zidan;

        public Transform effectList;

        public Transform coinPoint;

        /// <summary>
        /// Indexed by view seat; FishGameManager converts logic seats before reading it.
        /// </summary>
        public ShootPlatform[] platforms = new ShootPlatform[6];

        [SerializeField]
        private Transform superBtn;

        public Slider soundVolumeSlider;

        public Slider backgroundVolumeSlider;
        public int bullet_mulriple = 10;

        /// <summary>
        /// Pillar heights, picked by the bracket pillarLive returns.
        /// </summary>
        int[] posY = { 20, 40, 70, 120 };

        public Transform global;

        public GameObject helpObj;

        public GameObject lockedBg;
        public Text lockedText;
        private bool locked ;
        public GameObject lockFishTip;
        public GameObject LockFishEff;

        public Transform nameBG;

        bool SpeedAttacked = false;
        public GameObject SpeedAttackedBg;
        public GameObject SpeedAttackEff;

        bool AutoAttacked = false;
        public GameObject AutoAttackedBg;
        public GameObject AutoAttackEff;

        void Awake()
        {

            instance = this;
            // Pushes the starting off states of locking and auto fire into FishManager and
            // GameConfig.
            FishManager.instance.lockedFish = locked;
            Tools.HNSingleton<GameConfig>.Instance.IsAutoAttack = AutoAttacked;
            nameBG = transform.Find("UI/Frame/frame_bottom/NameBG");
        }
        void OnEnable()
        {
            AddListener();
        }
        void OnDisable()
        {
            RemoveListener();
        }

        void AddListener()
        {
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.SuperConfig, SuperBtnShow, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.SweepFishEx, SweepFishEx, false);
        }
        void RemoveListener()
        {
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null)
                return;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.SuperConfig, SuperBtnShow);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.SweepFishEx, SweepFishEx);
        }
        void SuperBtnShow(EventHandleModel.IEvent e)
        {
            S_C_Super_ConfigEvent msgEvent = e as S_C_Super_ConfigEvent;
            // The super button is shown only when the server flags this user as a super user.
            if (msgEvent.data.bSuperUser == 1)
            {
                superBtn.gameObject.SetActive(true);
            }
            else
            {
                superBtn.gameObject.SetActive(false);
            }
        }

        public void ReturnHall()
        {
            CalcPanel.instance.CalcFish();
        }
        public void OpenSettingPanel()
        {
            CellInteraction.PopGameSetting.ShowOptions(null);
        }

        public void CloseSettingPanel()
        {
            settingPanel.gameObject.SetActive(false);
        }

        public void SetVoice(float f)
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.SetSoundVolume(f);
        }

        public void SetSound(float s)
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.SetBackgroundVolume(s);
        }
        public void OpenHelpPanel()
        {
            helpObj.SetActive(true);
        }
        public void CloseHelpPanel()
        {
            helpObj.SetActive(false);
        }

        public void LockFish()
        {
            locked = !locked;
            FishManager.instance.lockedFish = locked;
            if (locked)
            {
                lockedBg.SetActive(true);
                if (!LockFishEff.activeSelf)
                    LockFishEff.SetActive(true);
            }
            else
            {
                CloseLockTips();
                if (LockFishEff.activeSelf)
                    LockFishEff.SetActive(false);
                lockedBg.SetActive(false);
                // Clears the lock target on the cannon FishGameManager.myConnon refers to.
                FishGameManager.instance.myConnon.lockFish = null;
            }
        }
        public void SetLockFish(bool lo)
        {
            // Sets the flag opposite to lo so the toggle in LockFish lands on lo and runs its
            // matching branch; lo true sets false, then LockFish flips it to true and shows the
            // lock effects.
            locked = !lo;
            LockFish();
        }
        public void CloseLockTips()
        {
            lockFishTip.SetActive(false);
        }
        public void SuperAccount()
        {
            if (FishGameManager.instance.admin == 1)
            {
                superPanel.SetActive(true);
            }
        }
        public void SpeedAttackFish()
        {
            SpeedAttacked =!SpeedAttacked;
            if (SpeedAttacked)
            {
                StartSpeedAttackFish();
            }
            else
            {
                StopSpeedAttackFish();
            }
        }
        void StartSpeedAttackFish()
        {
            if (!SpeedAttackedBg.activeSelf)
                SpeedAttackedBg.SetActive(true);
            if (!SpeedAttackEff.activeSelf)
                SpeedAttackEff.SetActive(true);
            // shootSpeed is the auto-fire interval FishGameManager.Update waits for, and it also
            // sets how often ZiDan_Buzu_show lets its warning through.
            InputManager.instance.shootSpeed = 0.15f;
        }
        void StopSpeedAttackFish()
        {
            if (SpeedAttackedBg.activeSelf)
                SpeedAttackedBg.SetActive(false);
            if (SpeedAttackEff.activeSelf)
                SpeedAttackEff.SetActive(false);
            InputManager.instance.shootSpeed = 0.3f;
        }
        public void AutoAttackFish()
        {
			//开启时没有权限则不操作
			if(!AutoAttacked && !GameController.Instance.UserContent.CheckPremission(VipPermission.kEnableAuto))
			{
				// Without the kEnableAuto permission auto fire can't be switched on; switching it
				// off is never blocked by this check.
				return;
			}

			AutoAttacked = !AutoAttacked;
            if (AutoAttacked)
            {
                AutoAttackEff.SetActive(true);
                StartAutoAttackFish();
            }
            else
            {
                AutoAttackEff.SetActive(false);
                StopAutoAttackFish();
            }
        }
        void StartAutoAttackFish()
        {
            if (!AutoAttackedBg.activeSelf)
                AutoAttackedBg.SetActive(true);
            if (!AutoAttackEff.activeSelf)
                AutoAttackEff.SetActive(true);
            Tools.HNSingleton<GameConfig>.Instance.IsAutoAttack = true;
        }
        public void StopAutoAttackFish()
        {
            if (AutoAttackedBg.activeSelf)
                AutoAttackedBg.SetActive(false);
            if (AutoAttackEff.activeSelf)
                AutoAttackEff.SetActive(false);
            Tools.HNSingleton<GameConfig>.Instance.IsAutoAttack = false;
        }

        /// <summary>
        /// Runs the catch sequence as a coroutine on this object so its waits don't block the
        /// caller.
        /// </summary>
        public void initCoins(int id, ShootPlatform plat, Vector3 pos, long score,long getscore,int seat,long lastScore,bool isBigEffect,bool FullScreenCion)
        {
            StartCoroutine(Dead(id, plat, pos, score,getscore,seat,lastScore,isBigEffect,FullScreenCion));
        }
        int pillarLive(long score)
        { 
            // Bullet multiples of the score decide the bracket: above 10 up to 20 gives 0, up to
            // 40 gives 1, up to 60 gives 2, above 60 gives 3, otherwise -1. With iBulletMulriple
            // 10, a score of 350 gives 35, bracket 1 and a pillar at height posY[1] = 40.
            int pillar = (int)score / Tools.HNSingleton<GameConfig>.Instance.iBulletMulriple;
            if (pillar > 10 && pillar <= 20)
                return 0;
            else if (pillar > 20 && pillar <= 40)
                return 1;
            else if (pillar > 40 && pillar <= 60)
                return (2);
            else if (pillar > 60)
                return (3);
            return -1;
        }
        IEnumerator Dead(int id, ShootPlatform plat, Vector3 pos, long score,long getScore,int seat,long lastScore,bool isBigFishEffect,bool FullScreenCion)
        {

            //鱼死亡动画结束后，生成金币
            if (isBigFishEffect)
            {
                // Big-fish effects spawn coins at once; other catches wait a second first.
                yield return new WaitForSeconds(0f);
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }
            CoinManager.instance.InitCoins(1, plat, pos, score,isBigFishEffect,FullScreenCion);

            //显示分数
			Score.GetInstance(pos,getScore);
            // A pillar needs a scoring bracket, fewer than three pillars on record and an open
            // iSShowPillar gate, which this closes until Update reopens it.
            if(pillarLive(score)!=-1  && Tools.HNSingleton<GameConfig>.Instance.pillarNumber <3 && iSShowPillar)
            {

                iSShowPillar = false;
                CoinPillar.GetInstance(1, plat, posY[pillarLive(score)], score,seat);


            }
             // The yellow wheel and the bingo sound play for any score in a bracket, even when the
             // pillar is held back.
             if(pillarLive(score)!=-1)
            {
                plat.ShowRatoteLunYellow(score);
                AudioClip clip;
                clip = ResourcesLoader.instance.LoadAudioClip("bingo");
                Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(clip, false, 0.8f);


            }
             // Money is added one second after the coins, so for a normal fish the platform's
             // total rises about two seconds after initCoins is called.
             StartCoroutine(AddMoney(plat, getScore));
        }
        IEnumerator AddMoney(ShootPlatform plat,long getScore)
        {
            yield return new WaitForSeconds(1f);
            plat.AddMoney(getScore);
        }

        bool iSShowPillar = false;
        float time = 0;



        void Update()
        {
            time += Time.deltaTime;
            // time is reset only when the gate reopens, so the 3 s are counted from the last
            // reopening; a pillar shown more than 3 s after that lets the gate open again on the
            // next frame.
            if (!iSShowPillar && time > 3f)
            {

                iSShowPillar = true;
            
                time = 0;
            }
        }     
        int count = 10;
        public void ZiDan_Buzu_show()
        {
            if (AutoAttacked)
            {
                // While auto firing, the warning shows only once every ceil(4 / shootSpeed) calls:
                // with shootSpeed 0.3 that is 14, so starting from 10 it appears on the fifth call
                // and then on every fourteenth; without auto fire it shows on every call.
                count = count % (int)(Math.Ceiling(4 / InputManager.instance.shootSpeed));
                if (count != 0)
                {
                    count++;
                    return;
                }
                else
                    count++;
            }
            PopMessageView.Instance.ShowPopMessage("子弹不足!", 3);
        }

        bool isGlobalPaly = false;
        List<CMD_S_CatchSweepFishResultEx> globalList = new List<CMD_S_CatchSweepFishResultEx>();

        void OnGlobalFinsh()
        {
            global.gameObject.SetActive(false);
            isGlobalPaly = false;
            // Plays the next queued message, if any, once the current one has scrolled off.
            if (globalList.Count > 0)
                ShowGlobal();
        }

        void ShowGlobal()
        {
            // Only one banner scrolls at a time; further messages wait in globalList until
            // OnGlobalFinsh calls back.
            if (isGlobalPaly)
                return;
            CMD_S_CatchSweepFishResultEx globalNote = globalList[0];
            isGlobalPaly = true;
            global.gameObject.SetActive(true);

            // Desk numbers are shown one-based; the fish and player names arrive as sbyte arrays.
            string msg = string.Format("系统消息：东海捕鱼{0}号桌的{1}被{2}捕获，获得了{3}鱼币", globalNote.deskNO + 1, Tools.HNNetToolKit.Instance.SbyteArrayToString(globalNote.fishName), Tools.HNNetToolKit.Instance.SbyteArrayToString(globalNote.nickName), globalNote.fishScore);
            Text txt = global.GetComponentInChildren<Text>();
            txt.text = msg;

            TweenPosition tween = global.GetComponentInChildren<TweenPosition>();
            float x = tween.Form.x;

            float x1 = 500;//UI宽
            // The end point lies past the 500-unit banner plus 60% of the text's preferred width,
            // reached at 50 units per second; a start of 600 and 400-wide text give 600 − 500 −
            // 240 = −140 and a duration of 2.8 s.
            float x2 = x - x1 - (txt.preferredWidth * 0.6f);
            tween.To = new Vector3(x2, 0, 0);
            tween.ClearOnFinished();
            tween.AddOnFinished(OnGlobalFinsh);
            tween.DuraTime = Mathf.Abs(x2) / 50;
            tween.ResetToBeginning();
            tween.PlayForward();
            // The head of the queue is removed only after its banner has started.
            globalList.RemoveAt(0);
        }
        void SweepFishEx(EventHandleModel.IEvent e)
        {
            CMD_S_CatchSweepFishResultExEvent msgEvent = e as CMD_S_CatchSweepFishResultExEvent;
            CMD_S_CatchSweepFishResultEx resultEx = msgEvent.data;
            globalList.Add(resultEx);
            ShowGlobal();
        }

        public void QuitFishGame()
        {
            // Confirming returns to the room state through FishGameManager.QuickGame.
            MessageBox.Show("确定退出到大厅？", null, ()=>{
                FishGameManager.instance.QuickGame(BLMGameRunState.InRoom);
            },false);
        }
    }
}
