/*
 * Spawns coin animations at a catch position for a shooting platform. InitCoins turns the score
 * into a coin count (1, 5, or 90 for full-screen payouts) and a start delay per coin, then starts
 * one GetCoin coroutine per coin on FishGameScene. Each coroutine waits briefly, positions the
 * shared guide transform and asks Coin to spawn a coin under the platform's money label.
 */
using UnityEngine;
using System.Collections;

namespace EastSeaCatching
{
    public class CoinManager
    {
        static CoinManager _instance;
        /// <summary>
        /// One helper transform shared by all coroutines, created on first use; its rotation
        /// accumulates across calls.
        /// </summary>
        Transform guide;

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

        public void InitCoins(int id, ShootPlatform plat, Vector3 pos, long score, bool isBigFishEffect, bool FullScreenCion)
        {
            int count = 1;
            // Score in bullet multiples: 600 at multiple 50 gives 12, which is above 10 and yields
            // 5 coins with the big effect flag; 500 gives 10 and one coin.
            score = score / plat.bullet_mulriple;
            if (score > 0)
            {
                AudioClip temp = ResourcesLoader.instance.LoadAudioClip("getCoin");
                HNAudioManager.Instance.Play(temp, false, 0.8f);
            }

            if (score <= 10)
            {
                count = 1;
                isBigFishEffect = false;
            }
            else
            {
                count = 5;
                isBigFishEffect = true;
            }
            if (FullScreenCion)
            {
                // Full-screen payouts use 90 coins laid out as 15 columns by 6 rows, and spawn
                // Effect instance 8.
                count = 90;
                Effect.GetInstance(8, FishGameUI.instance.effectList, Vector3.zero);
            }
            for (int i = 0; i < count; i++)
            {
                // Integer division: 360/90 = 4, 360/5 = 72, 360/1 = 360 degrees.
                float t = 360 / count;
                float delay = 0;
                if (count > 1 && count < 5)
                {
                    delay = i / 5f;
                }
                else if (count > 5)
                {
                    // Coin i sits in row i / 15, column i % 15. Delay is the column's distance
                    // from centre columns 7 and 8 in 1/30 s steps, plus 0.2 s per row counted back
                    // from the last: i = 22 gives 0/30 + 4 * 0.2 = 0.8 s, i = 0 gives 7/30 + 1 ≈
                    // 1.23 s.
                    if ((90 - i) % 15 > 7)
                        delay = Mathf.Abs((90 - i) % 15 - 8) / 30f + (5 - i / 15) * 0.2f;
                    else
                        delay = Mathf.Abs((90 - i) % 15 - 7) / 30f + (5 - i / 15) * 0.2f;

                }
                else
                {
                    // Counts of 1 and 5 both land here with a fixed 0.05 s delay.
                    delay = 0.05f;
                }
                FishGameScene.instance.StartCoroutine(GetCoin(plat.moneyLabel.transform, pos, plat, t, i, count / 10f, isBigFishEffect, delay, count, FullScreenCion));
            }
        }

        IEnumerator GetCoin(Transform parent, Vector3 pos, ShootPlatform plat, float angle, int index, float raido, bool isbigEffect, float delay = 0, int count = 0, bool FullScreenCion = false)
        {
            yield return new WaitForSeconds(0.01f);
            if (guide == null)
            {
                guide = new GameObject("gide").transform;
            }
            guide.position = pos;


            // Assigning the parent keeps the guide's world position, so it stays at pos.
            guide.parent = plat.moneyLabel.transform;
            guide.Rotate(Vector3.forward, angle);
            if (FullScreenCion)
            {
                // The grid cell offset is 1.18 per column, scaled by screen aspect relative to
                // 16:9 (1.0 on a 16:9 screen), and 1.5 down per row; for 5 coins the x step is
                // 1.18 per index.
                pos = FishGameUI.instance.coinPoint.position + (Vector3)new Vector3((index % 15) * 1.18f * ((float)Screen.width / Screen.height / 16f * 9f), -(index / 15) * 1.5f, 0);
            }
            else
            {
                if (count > 1)
                    pos = guide.position + new Vector3(index % 5 * 1.18f, 0, 0);
                else
                    pos = guide.position;
            }
            Coin.GetInstance(1, parent, pos, false, delay);
        }
    }
}
