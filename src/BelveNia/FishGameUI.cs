/*
 * Holds the fishing UI: six seat platforms indexed by view seat, the scene camera used for aiming
 * and coordinate mapping, the lock toggle and the quit prompt. When a fish dies, initCoins starts
 * a coroutine that shows coins and score, maybe a coin pillar and a ring with a sound, and adds
 * the money to the platform one second later. Update reopens the pillar gate, and ZiDan_Buzu_show
 * thins out the out-of-bullets message in auto mode.
 */
using System.Collections;
using Tools;
using UnityEngine;

namespace BelveNia
{
    /// <summary>
    /// 捕鱼界面: 座位炮台、场景相机、得分与金币
    /// </summary>
    public class FishGameUI : MonoBehaviour
    {
        public static FishGameUI instance;
        public Camera sceneCamera;

        public Transform ScoreList;

        public Sprite[] coins;

        public Transform coinPoint;

        /// <summary>
        /// Indexed by view seat, one per seat.
        /// </summary>
        public ShootPlatform[] platforms = new ShootPlatform[6];

        public GameObject lockedBg;
        private bool locked;

        /// <summary>
        /// Pillar heights for the levels 0 to 3 returned by pillarLive.
        /// </summary>
        int[] posY = { 20, 40, 70, 120 };

        /// <summary>
        /// Gate for one coin pillar; Update opens it and Dead closes it when a pillar is shown.
        /// </summary>
        bool iSShowPillar = false;
        float time = 0;
        int count = 10;

        void Awake()
        {
            instance = this;
            // Pushes the starting lock state, off, to FishManager.
            FishManager.instance.lockedFish = locked;
        }

        /// <summary>
        /// 锁定开关: 开启后开炮自动锁定屏幕内最大的鱼
        /// </summary>
        public void LockFish()
        {
            locked = !locked;
            FishManager.instance.lockedFish = locked;
            lockedBg.SetActive(locked);
            if (!locked && FishGameManager.instance.myConnon != null)
            {
                FishGameManager.instance.myConnon.lockFish = null;
            }
        }

        public void QuitFishGame()
        {
            MessageBox.Show("确定退出到大厅？", null, () =>
            {
                FishGameManager.instance.QuickGame(BLMGameRunState.InRoom);
            }, false);
        }

        /// <summary>
        /// 鱼死后: 飞金币、飘分数、必要时出金币柱, 1 秒后加钱
        /// </summary>
        public void initCoins(int id, ShootPlatform plat, Vector3 pos, long score, long getscore, int seat, long lastScore, bool isBigEffect, bool FullScreenCion)
        {
            StartCoroutine(Dead(id, plat, pos, score, getscore, seat, lastScore, isBigEffect, FullScreenCion));
        }

        int pillarLive(long score)
        {
            // Payout as a multiple of the bullet stake: 11-20 gives 0, 21-40 gives 1, 41-60 gives 2,
            // above 60 gives 3, 10 or less gives no pillar.
            int pillar = (int)score / HNSingleton<GameConfig>.Instance.iBulletMulriple;
            // The cast binds to score alone before the integer division: score 500 with a multiple
            // of 10 gives 50, level 2, so the pillar gets posY 70. A multiple of 0 throws
            // DivideByZeroException.
            if (pillar > 10 && pillar <= 20)
                return 0;
            else if (pillar > 20 && pillar <= 40)
                return 1;
            else if (pillar > 40 && pillar <= 60)
                return 2;
            else if (pillar > 60)
                return 3;
            return -1;
        }

        IEnumerator Dead(int id, ShootPlatform plat, Vector3 pos, long score, long getScore, int seat, long lastScore, bool isBigFishEffect, bool FullScreenCion)
        {
            // Big fish show coins at once; others wait for the death animation.
            if (isBigFishEffect)
            {
                yield return new WaitForSeconds(0f);
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }
            CoinManager.instance.InitCoins(id, plat, pos, score, isBigFishEffect, FullScreenCion);

            Score.GetInstance(pos, getScore);
            // A pillar needs a level, fewer than three pillars in GameConfig and an open gate; the
            // ring and sound below need only the level.
            if (pillarLive(score) != -1 && HNSingleton<GameConfig>.Instance.pillarNumber < 3 && iSShowPillar)
            {
                iSShowPillar = false;
                CoinPillar.GetInstance(1, plat, posY[pillarLive(score)], score, seat);
            }
            if (pillarLive(score) != -1)
            {
                plat.ShowRatoteLunYellow(score);
                AudioClip clip = ResourcesLoader.instance.LoadAudioClip("bingo");
                HNBehaviourSingleton<HNAudioManager>.Instance.Play(clip, false, 0.8f);
            }
            // The money is added one second after the coins appear.
            StartCoroutine(AddMoney(plat, getScore));
        }

        IEnumerator AddMoney(ShootPlatform plat, long getScore)
        {
            yield return new WaitForSeconds(1f);
            plat.AddMoney(getScore);
        }

        void Update()
        {
            // At most one coin pillar every 3 s.
            time += Time.deltaTime;
            // time resets only when the gate opens, so once a pillar closes it, the gate reopens
            // on the first frame more than 3 s after its last opening.
            if (!iSShowPillar && time > 3f)
            {
                iSShowPillar = true;
                time = 0;
            }
        }

        /// <summary>
        /// 子弹(金币)不足提示; 自动射击时约每 4 秒提示一次
        /// </summary>
        public void ZiDan_Buzu_show()
        {
            if (HNSingleton<GameConfig>.Instance.IsAutoAttack)
            {
                // In auto mode the message shows once per N calls, N = ceil(4 / shootSpeed): with
                // shootSpeed 0.5, N is 8; the calls see 2, 3, …, 7 and then 0, so the seventh call
                // shows it and every eighth after that. Manual mode shows it on every call.
                count = count % (int)System.Math.Ceiling(4 / InputManager.instance.shootSpeed);
                if (count != 0)
                {
                    count++;
                    return;
                }
                count++;
            }
            PopMessageView.Instance.ShowPopMessage("子弹不足!", 3);
        }
    }
}
