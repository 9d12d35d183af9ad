/*
 * Drives the fishing game's on-screen controls and reward effects through one static instance.
 * Lock, speed and auto fire are on/off toggles that check a VIP permission only when switching on,
 * and they push their state into FishManager, InputManager and GameConfig. A catch reward runs as
 * chained coroutines: coins and score after one second, an optional gold pillar gated by a timer
 * flag that Update re-arms, then the credit one second later. Catch broadcasts are queued and
 * scrolled one at a time by a tween whose finish callback starts the next. FishLittleArray spawns
 * a fish group along the child paths of a cached path prefab.
 */
using DG.Tweening;
using EventHandleModel;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UserInterface;
using System.Collections.Generic;
namespace WuKongWithSeaEx
{
	public class FishGameUI : MonoBehaviour
    {
        const float tipsShowTime = 4f;
        /// <summary>
        /// Assigned in Awake, so the most recently awakened FishGameUI is the one other code
        /// reaches.
        /// </summary>
        public static FishGameUI instance;

        //摄像机
        public Camera sceneCamera;
        //得分列表
        public Transform ScoreList;
        //金币
        public Sprite[] coins;
        //设置面板
        public GameObject settingPanel;
        //超级用户面板
        public GameObject superPanel;
        //特效
        public Transform effectList;
        //金币位置
        public Transform coinPoint;

        /////////////////////////////////加速//////////////////////////////////
        bool SpeedAttacked = false;
        //SpeedAttacked按钮高亮
        public GameObject SpeedAttackedBg;
        //SpeedAttacked特效
        public GameObject SpeedAttackEff;

        /////////////////////////////////锁定相关//////////////////////////////////
        /// <summary>
        /// 锁定按钮
        /// </summary>
        public GameObject lockedBg;
        /// <summary>
        /// 鱼锁定特效
        /// </summary>
        public GameObject lockEffect;

        public Text lockedText;

        //鱼是否可锁定
        bool locked = false;

        public GameObject lockFishTip;

        //超级设置按钮
        [SerializeField]
        Transform superBtn;

        //游戏音效
        public Slider soundVolumeSlider;
        //背景音乐
        public Slider backgroundVolumeSlider;
        //全局消息
        public Transform global;
        //帮助
        public GameObject helpObj;

        /// <summary>
        /// 炮台数组
        /// </summary>
        public ShootPlatform[] platforms = new ShootPlatform[6];
        public int bullet_mulriple = 10;
        //金币柱
        public GameObject pillar;
        /// <summary>
        /// Call counter for ZiDan_Buzu_show's throttle; it starts at 10, so the first auto-fire
        /// warning comes sooner than later ones.
        /// </summary>
        private int count = 10;

        /// <summary>
        /// Seconds since Update last re-armed iSShowPillar; it keeps growing while the flag stays
        /// true.
        /// </summary>
        float time = 0f;

        /// <summary>
        /// Dead spends this flag on a pillar and Update sets it again once time passes 3 seconds,
        /// so pillars cannot follow each other on every catch.
        /// </summary>
        private bool iSShowPillar = false;


        private bool AutoAttacked = false;
        //AutoAttacked按钮高亮
        public GameObject AutoAttackedBg;
        //AutoAttacked特效
        public GameObject AutoAttackEff;

        public Text Text_zidan;


        /// <summary>
        /// Pillar heights, indexed by pillarLive's result 0 to 3.
        /// </summary>
        int[] posY = new int[4] { 20, 40, 70, 120 };

        /// <summary>
        /// Starts every scene with lock and auto fire off in both this UI and the shared managers;
        /// FishManager.instance must already exist or this throws.
        /// </summary>
        void Awake()
        {
            instance = this;
            locked = false;
            AutoAttacked = false;
            FishManager.instance.lockedFish = false;

            HNSingleton<GameConfig>.Instance.IsAutoAttack = false;
        }

        /// <summary>
        /// Listeners live only while the object is enabled, so a disabled UI ignores super-user and
        /// broadcast events.
        /// </summary>
        void OnEnable() {
            AddListener();
        }

        void OnDisable() {
            RemoveListener();
        }

        void AddListener() {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.SuperConfig, SuperBtnShow);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.SweepFishEx, SweepFishEx);
        }

        void RemoveListener() {
            // During teardown the event center may already be destroyed, so removal is skipped
            // rather than dereferencing null.
            if (HNBehaviourSingleton<EventCenter>.Instance == null) return;
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.SuperConfig, SuperBtnShow);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.SweepFishEx, SweepFishEx);
        }

        void SuperBtnShow(IEvent e) {
            S_C_Super_ConfigEvent _configEvent = e as S_C_Super_ConfigEvent;
            // Only the value 1 shows the super button; any other value hides it.
            if (_configEvent.data.bSuperUser == 1) {
                this.superBtn.gameObject.SetActive(true);
            } else {
                this.superBtn.gameObject.SetActive(false);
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

        /// <summary>
        /// Despite the name, this slider drives the sound effect volume, while SetSound below
        /// drives background music.
        /// </summary>
        public void SetVoice(float f)
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.SetSoundVolume(f);
        }
        public void SetSound(float s)
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.SetBackgroundVolume(s);
        }

        public void OpenHelpPanel()
        {
            helpObj.SetActive(true);
        }

        public void CloseHelpPanel()
        {
            helpObj.SetActive(false);
        }

        /// <summary>
        /// 锁定鱼
        /// </summary>
        public void LockFish()
        {
            // Turning lock on needs the permission, but turning it off is always allowed, so a
            // user who loses the permission is never stuck locked.
            if (!locked && !GameController.Instance.UserContent.CheckPremission(VipPermission.kEnableLockFish))
                return;

            locked = !locked;
            FishManager.instance.lockedFish = locked;

            if (locked)
            {
                lockedBg.SetActive(true);
                lockEffect.SetActive(true);
            }
            else
            {
                CloseLockTips();

                lockedBg.SetActive(false);
                lockEffect.SetActive(false);
                // Dropping the cannon's current target keeps it from continuing to track a fish
                // after unlock.
                FishGameManager.instance.myConnon.lockFish = null;                     
            }
        }

        public void CloseLockTips()
        { 
            lockFishTip.SetActive(false);
        }

        public void SuperAccount()
        {
            // Nothing here hides the panel again; it opens only when admin equals 1.
            if (FishGameManager.instance.admin == 1)
                superPanel.SetActive(true);
        }

        public void SpeedAttackFish()
        {
            if(!SpeedAttacked && !GameController.Instance.UserContent.CheckPremission(VipPermission.kEnableSpeed))
            {
                return;
            }
            SpeedAttacked = !SpeedAttacked;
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

            // Halves the value from 0.3 to 0.15; ZiDan_Buzu_show also reads it to size its
            // throttle.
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
            if(!AutoAttacked && !GameController.Instance.UserContent.CheckPremission(VipPermission.kEnableAuto))
            {
                return;
            }
            AutoAttacked = !AutoAttacked;

            if (AutoAttacked)
            {
                StartAutoAttackFish();
            }
            else
            {
                StopAutoAttackFish();
            }
          
        }

        void StartAutoAttackFish()
        {
            if (!AutoAttackedBg.activeSelf)
                AutoAttackedBg.SetActive(true);

            if (!AutoAttackEff.activeSelf)
                AutoAttackEff.SetActive(true);

            HNSingleton<GameConfig>.Instance.IsAutoAttack = true;
        }

        public void StopAutoAttackFish()
        {
            if (AutoAttackedBg.activeSelf)
                AutoAttackedBg.SetActive(false);

            if (AutoAttackEff.activeSelf)
                AutoAttackEff.SetActive(false);

            HNSingleton<GameConfig>.Instance.IsAutoAttack = false;
        }

        /// <summary>
        /// 金币飞效果
        /// </summary>
        public void initCoins(int id, ShootPlatform plat, Vector3 pos, long score, long getscore, int seat, long lastScore, bool FullScreenCoin)
        {
            // The reward sequence runs as a coroutine so the caller returns at once; id and
            // lastScore are passed through but not used by Dead.
            StartCoroutine(Dead(id, plat, pos, score, getscore, seat, lastScore, FullScreenCoin));
        }


        /// <summary>
        /// 金柱子是否生成
        /// </summary>
        int pillarLive(long score)
        {
            // The (int) cast applies to score before the division. Example: score 350 with a
            // multiple of 10 gives 35, which returns 1 and picks height 40; 100 or less returns
            // -1. A multiple of zero throws DivideByZeroException.
            int result = (int)score / HNSingleton<GameConfig>.Instance.iBulletMulriple;
            if (result > 10 && result <= 20)
                return 0;
            else if (result > 20 && result <= 40)
                return 1;
            else if (result > 40 && result <= 60)
                return 2;
            else if (result > 60)
                return 3;
            else return -1;
        }

        IEnumerator Dead(int id, ShootPlatform plat, Vector3 pos, long score, long getScore, int seat, long lastScore,bool FullScreenCoin)
        {
            // Waits one second after the catch before any coins appear.
            yield return new WaitForSeconds(1);
            // A score of zero or less skips the coin flight and score popup, but the credit in
            // AddMoney still happens.
            if (score > 0)
            {
                CoinManager.instance.InitCoins(1, plat, pos, score,FullScreenCoin);
                Score.GetInstance(pos, getScore);
            }
            //再判断是否出金币柱
            if (pillarLive(score) != -1 && HNSingleton<GameConfig>.Instance.pillarNumber <3
                && iSShowPillar == true)
            {
                // Clearing the flag before spawning means only one catch can use each arming.
                iSShowPillar = false;
                CoinPillar.GetInstance(1, plat, posY[pillarLive(score)], score, seat);
            }

            // The platform is credited one second after this, two seconds after initCoins was
            // called.
            StartCoroutine(AddMoney(plat, getScore));
        }

        IEnumerator AddMoney(ShootPlatform plat, long getScore)
        {
            yield return new WaitForSeconds(1);
            plat.AddMoney(getScore);
        }


        public void ZiDan_Buzu_show()
        {
            if (AutoAttacked)
            {
                // With auto fire on, only every Nth call shows the warning, N = ceil(4 /
                // shootSpeed): 14 at 0.3, 27 at 0.15. Trace at 0.3: calls with count 10 to 13 are
                // suppressed, count 14 gives 0 and shows it, then count 1 to 13 are suppressed
                // again. With auto fire off, every call shows it.
                count = count % (int)System.Math.Ceiling(4f / InputManager.instance.shootSpeed);
                if (count != 0)
                {
                    count = count + 1;
                    return;
                }
                count = count + 1;
            }
			PopMessageView.Instance.ShowPopMessage("子弹不足!", 3f);
        }

        void Update()
        {
            // Runs every frame and builds up the time that re-arms the pillar flag.
            time = time + Time.deltaTime;
            if(!iSShowPillar && time > 3f)
            {
                iSShowPillar = true;
                time = 0;
            }
        }

        /// <summary>
        /// True while a broadcast is scrolling; ShowGlobal returns while it is set, so messages
        /// never overlap.
        /// </summary>
        bool isGlobalPaly = false;
        #region 全局消息

        void OnGlobalFinsh() {
            Debug.LogError("OnGlobalFinsh.....................");
            global.gameObject.SetActive(false);
            isGlobalPaly = false;
            // Starts the next queued broadcast as soon as the previous one finishes.
            if (globalList.Count > 0) {
                ShowGlobal();
            } else {
                return;
            }
        }


        void ShowGlobal() {
            if (isGlobalPaly) {
                return;
            }
            // Callers ensure the queue is not empty: SweepFishEx adds first, and OnGlobalFinsh
            // checks the count.
            CMD_S_CatchSweepFishResultEx data = globalList[0];
            isGlobalPaly = true;
            global.gameObject.SetActive(true);
            // deskNO is shown plus one, so desk 0 displays as 1.
            string s = string.Format("系统消息：李逵捕鱼{0}号桌的{1}被{2}捕获，获得了{3}鱼币", data.deskNO + 1, HNNetToolKit.Instance.SbyteArrayToString(data.fishName)
                    , HNNetToolKit.Instance.SbyteArrayToString(data.nickName), data.fishScore);

            Text text = global.GetComponentInChildren<Text>();
            text.text = s;

            TweenPosition tp = global.GetComponentInChildren<TweenPosition>();
            float initX = tp.Form.x;
            float offsetX = 500;
            // Moves the text past its start by 500 plus 60% of its width, so longer messages
            // scroll farther. Example: start x 400 and width 600 give 400 - 500 - 360 = -460.
            float to = initX - offsetX - text.preferredWidth * 0.6f;
            tp.To = new Vector3(to, 0, 0);
            // Clearing first stops finish callbacks from piling up, since the same tween is reused
            // for every message.
            tp.ClearOnFinished();
            tp.AddOnFinished(OnGlobalFinsh);
            // The duration is the distance from zero at 50 units per second; -460 gives 9.2
            // seconds.
            tp.DuraTime = Mathf.Abs(to) / 50;
            tp.ResetToBeginning();
            tp.PlayForward();

            // The message is removed only after its scroll has started, so the list holds only
            // messages still waiting.
            globalList.RemoveAt(0);
        }

        /// <summary>
        /// FIFO queue of catch broadcasts waiting to scroll.
        /// </summary>
        List<CMD_S_CatchSweepFishResultEx> globalList = new List<CMD_S_CatchSweepFishResultEx>();
        /// <summary>
        /// Queues every broadcast and tries to show it; if one is already scrolling it waits for
        /// OnGlobalFinsh.
        /// </summary>
        void SweepFishEx(EventHandleModel.IEvent e) {
            CMD_S_CatchSweepFishResultExEvent evt = e as CMD_S_CatchSweepFishResultExEvent;
            CMD_S_CatchSweepFishResultEx data = evt.data;
            globalList.Add(data);
            ShowGlobal();
        }
        #endregion
    }
}

namespace WuKongWithSeaEx
{
    /// <summary>
    /// 小鱼阵
    /// </summary>
    public class FishLittleArray
    {
        static FishLittleArray _instance;
        /// <summary>
        /// Created on first access and reused afterward.
        /// </summary>
        public static FishLittleArray instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FishLittleArray();
                }
                return _instance;
            }
        }

        public void LoadPath(CMD_S_LittleFishArray littleArray)
        {
            int result = littleArray.kind;
            // The path prefab is chosen by kind, for example kind 3 loads "NewPath3".
            GameObject pathGo = Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject("NewPath" + result, 0);
            GetPath1(littleArray, pathGo);
        }

        #region 加载PATH

        void GetPath1(CMD_S_LittleFishArray array, GameObject pathGO)
        {
            DOTweenPath[] paths = pathGO.GetComponentsInChildren<DOTweenPath>();
            // A count mismatch is only logged; the loop still runs array.count times, pairing fish
            // i with path i.
            if (paths == null || paths.Length != array.count)
            {
                Debug.LogError("鱼的数量与实际不符");
            }
            for (int i = 0; i < array.count; i++)
            {
                // Each fish gets its kind and id from the same index as its path, then FishManager
                // starts tracking it.
                Fish externalFish = Fish.GetInstance(array.fish_kind[i], array.fish_id[i], paths[i]);
                FishManager.instance.AddFish(externalFish);
            }
        }

        #endregion      
    }
}
