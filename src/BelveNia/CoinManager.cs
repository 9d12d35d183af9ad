/*
 * Plays the coin fly-in for a catch. InitCoins divides the score by the platform's bullet
 * multiple, picks a coin count and a start delay for each coin, and starts one GetCoin coroutine
 * per coin on the scene object, because this singleton is not a MonoBehaviour. GetCoin places each
 * coin relative to one shared guide transform and passes the point and delay to Coin.GetInstance
 * under the money label.
 */
using System.Collections;
using UnityEngine;

namespace BelveNia
{
    /// <summary>
    /// coin 管理
    /// </summary>
    public class CoinManager
    {

        private static CoinManager _instance;

        public static CoinManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CoinManager();
                }

                return _instance;
            }
        }

        private Transform guide;

        /// <summary>
        /// 初始化Coin
        /// </summary>
        /// <param name="isBigFishEffect">大鱼特效</param>
        public void InitCoins(int id, ShootPlatform plat, Vector3 pos, long score, bool isBigFishEffect
        , bool FullScreenCion)
        {

            int rate = 2;

            score /= plat.bullet_mulriple;

            if (score > 0)
            {
                AudioClip _clip = ResourcesLoader.instance.LoadAudioClip("getCoin");
                HNAudioManager.Instance.Play(_clip, false, 0.8f);
            }

            // The passed isBigFishEffect is always replaced here: a scaled score of 10 or less
            // gives one coin without the effect, and anything larger gives five coins with it.
            if (score <= 10)
            {
                rate = 1;
                isBigFishEffect = false;
            }
            else
            {
                rate = 5;
                isBigFishEffect = true;
            }

            if (FullScreenCion)
            {
                rate = 90;
            }

            for (int i = 0; i < rate; i++)
            {
                // Integer division gives 360, 72 or 4 degrees for 1, 5 or 90 coins.
                float angle = 360 / rate;

                float delay = 0;
                if (rate > 1 && rate < 5)
                {
                    delay = i / 5f;
                }
                else if (rate > 5)
                {
                    // Only the 90-coin case reaches here. Row i / 15 (0 to 5) makes each earlier
                    // row wait 0.2 s longer, and within a row the delay grows toward both ends: i
                    // = 0 gives 7/30 + 1 ≈ 1.23 s, and i = 89 gives 6/30 + 0 = 0.2 s.
                    if ((90 - i) % 15 > 7)
                    {
                        delay = Mathf.Abs((90 - i) % 15 - 8) / 30f + (5 - i / 15) * 0.2f;
                    }
                    else
                    {
                        delay = Mathf.Abs((90 - i) % 15 - 7) / 30f + (5 - i / 15) * 0.2f;
                    }
                }
                else
                {
                    delay = 0.05f;
                }
                FishGameScene.instance.StartCoroutine(GetCoin(plat.moneyLabel.transform, pos, plat, angle, i,
                  rate / 10f, isBigFishEffect, delay, rate, FullScreenCion));
            }
        }

        /// <summary>
        /// 飞入动画，从roate位置旋转到目标
        /// </summary>
        IEnumerator GetCoin(Transform parent, Vector3 pos, ShootPlatform plat, float angle, int index, float raido, bool isbigEffect,
            float delay = 0, int count = 0, bool FullScreenCion = false)
        {

            yield return new WaitForSeconds(0.01f);

            if (guide == null)
            {
                guide = new GameObject("gide").transform;
            }

            guide.position = pos;
            // Reparenting keeps the world position just set, so guide.position still equals pos
            // below.
            guide.parent = plat.moneyLabel.transform;
            guide.Rotate(Vector3.forward, angle);


            if (FullScreenCion)
            {
                // The grid has 15 columns 1.18 units apart, scaled by the screen aspect over 16:9,
                // with rows 1.5 units down. At 16:9, index 17 lands at (2.36, -1.5) from
                // coinPoint.
                pos = FishGameUI.instance.coinPoint.position + new Vector3(index % 15 * 1.18f * (Screen.width / (float)Screen.height / (16f / 9f)), -(index / 15 * 1.5f), 0);
            }
            else if (count > 1)
            {
                pos = guide.position + new Vector3((index % 5) * 1.18f, 0, 0);
            }
            else
            {
                pos = guide.position;
            }
            Coin.GetInstance(1, parent, pos, false, delay);
        }
    }
}
