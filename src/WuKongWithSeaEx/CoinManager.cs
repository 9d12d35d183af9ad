/*
 * Spawns coin effects after a catch. The lazily created singleton plays the "catch" sound, then
 * chooses how many coins to spawn from the score per bullet multiple, or 90 coins for a
 * full-screen payout. It gives each coin a start delay and runs one GetCoin coroutine per coin on
 * FishGameScene.instance, because this class is not a MonoBehaviour. GetCoin places a single
 * shared guide transform at the catch point, works out the coin position, and passes it to
 * Coin.GetInstance.
 */
using System.Collections;
using UnityEngine;
using Tools;

namespace WuKongWithSeaEx
{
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
        public void InitCoins(int id, ShootPlatform plat, Vector3 pos, long score, bool FullScreenCion)
        {
            AudioClip CatchCionEffect = ResourcesLoader.instance.LoadAudioClip("catch");
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(CatchCionEffect, false, 0.8f);
            int count = 2;
            // Integer division, so bullet_mulriple must be non-zero; for example, score 600 with
            // multiple 50 gives 12, which spawns 5 coins.
            score /= plat.bullet_mulriple;
            bool isbigEffect = false;
            if (score <= 10)
            {
                count = 1;
                isbigEffect = false;
            }
            else
            {
                count = 5;
                isbigEffect = true;
            }

            // A full-screen payout overrides the count chosen above.
            if (FullScreenCion)
            {
                count = 90;
                Effect.GetInstance(12, FishGameUI.instance.effectList, Vector3.zero);
            }
            for (int i = 0; i < count; i++)
            {
                // Integer division: 360 / 5 gives 72, 360 / 90 gives 4, and 360 / 1 gives 360.
                float angle = 360 / count;
                float delay = 0;
                if (count > 1 && count < 5)
                {
                    delay = i / 5.0f;
                }
                else if (count > 5)
                {
                    // For the 90-coin grid, each row of 15 gets a base of (5 - i / 15) * 0.2 s, so
                    // the last row starts first. For example, i = 0 gets 7/30 + 1.0 ≈ 1.23 s, i =
                    // 89 gets 0.2 s, and i = 82 gets 0 s.
                    if ((90 - i) % 15 > 7)
                    {
                        delay = (Mathf.Abs(((90 - i) % 15) - 8) % 15 / 30.0f) + (5 - i / 15) * 0.2f;
                    }
                    else
                    {
                        delay = (Mathf.Abs(((90 - i) % 15) - 7) % 15 / 30.0f) + (5 - i / 15) * 0.2f;
                    }
                }
                else
                {
                    // Counts of 1 and 5 reach this branch, since neither is above 5.
                    delay = 0.05f;
                }
                // The returned routine is started on FishGameScene.instance, so it stops if that
                // object is destroyed or disabled.
                FishGameScene.instance.StartCoroutine(GetCoin(plat.moneyLabel.transform, pos, plat, angle, i, count / 10f, delay, count, isbigEffect, FullScreenCion));
            }
        }

        IEnumerator GetCoin(Transform parent, Vector3 pos, ShootPlatform plat, float angle, int index, float raido, float delay = 0, int count = 0, bool isbigEffect = false, bool FullScreenCion = false)
        {
            yield return new WaitForSeconds(0.01f);
            if (guide == null)
            {
                // One guide is created on first use and shared by every coin and every later call.
                guide = new GameObject("gide").transform;
            }
            guide.position = pos;
            guide.parent = plat.moneyLabel.transform;
            // Rotate adds to the guide's current rotation, so the angle builds up from coin to
            // coin and from call to call.
            guide.Rotate(Vector3.forward, angle);
            if (FullScreenCion)
            {
                // The grid has 15 columns, 1.18 units apart and scaled by the aspect ratio
                // relative to 16:9, with rows 1.5 units lower each; for example, index 20 is
                // column 5, row 1.
                pos = FishGameUI.instance.coinPoint.position + new Vector3((index % 15) * 1.18f * ((float)Screen.width / (float)Screen.height / 1.7777778f), -(index / 15) * 1.5f, 0);
            }
            else if (count > 1)
            {
                // Multi-coin catches lay coins in a row to the right of the guide, 1.18 units
                // apart, for five positions.
                pos = guide.position + new Vector3(index % 5 * 1.18f, 0, 0);
            }
            else
            {
                pos = guide.position;
            }
            Coin.GetInstance(1, parent, pos, delay);
        }
    }
}
