/*
 * Shows a coin-amount pillar beside a platform's money label and slides it out over half a second.
 * It then nudges the pillar left each second and destroys it four seconds later.
 * GameConfig.pillarNumber counts live pillars: it rises on spawn and falls on destroy, never below
 * zero.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Tools;

namespace BelveNia
{
    public class CoinPillar : MonoBehaviour
    {
        public Text CoinText;

		public static CoinPillar GetInstance(int id, ShootPlatform plat, int y, long coin, int seat)
        {
            // Integer Random.Range excludes the max, so only prefabs 1 and 2 are picked.
            GameObject coinGo = ResourcesLoader.instance.Load("CoinPillar_" + Random.Range(1, 3), plat.moneyLabel.transform, true);
            coinGo.SetActive(true);
            coinGo.name = "CoinPillar_" + id;
            int localSeat = seat;
            // Seats in the first half (e.g. 0 and 1 of 4 players) sit above the label, turned 180
            // degrees, and y is negated so the slide runs the other way.
            if (localSeat < GameConfig.Instance.iMaxPlayers / 2)
            {
                coinGo.transform.localPosition = new Vector3(45, 228, 0);
                coinGo.transform.localEulerAngles = new Vector3(0, 0, 180);
                y = -y;
            }
            else
            {
                coinGo.transform.localPosition = new Vector3(45, -223, 0);
                coinGo.transform.localEulerAngles = new Vector3(0, 0, 0);
            }

            CoinPillar Pillar = coinGo.GetComponent<CoinPillar>();
            Pillar.CoinText.text = coin.ToString();
            Tweener tween = coinGo.transform.DOLocalMoveY(coinGo.transform.localPosition.y + y, 0.5f);
            tween.OnComplete(Pillar.Fishish);
            GameConfig.Instance.pillarNumber++;
            return Pillar;
        }
        private void Fishish()
        {
			Invoke ("DestroyGameObject", 4);
            InvokeRepeating("ItemMove", 0.8f, 1);
        }
        private void DestroyGameObject()
        {
            Destroy(gameObject);
            if (GameConfig.Instance.pillarNumber > 0)
            {
                GameConfig.Instance.pillarNumber--;
            }
        }
        private void ItemMove()
        {
			// Starting from x 45, each step moves 26 left (19, -7, -33, -59) and then stops. The
			// four calls at 0.8 to 3.8 seconds fit before the destroy.
			if (transform.localPosition.x > -52)
			{
				gameObject.transform.DOLocalMoveX(transform.localPosition.x - 26, 0.2f);
			}
        }

    }
}
