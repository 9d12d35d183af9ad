/*
 * Pops up a coin-pillar label showing an amount beside a shooting platform, slides it out, steps
 * it sideways and destroys it four seconds after the slide. GameConfig.pillarNumber counts live
 * pillars: it rises on creation and falls on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Tools;

namespace WuKongWithSeaEx
{
    public class CoinPillar : MonoBehaviour
    {

        public Text CoinText;

        public static CoinPillar GetInstance(int id, ShootPlatform plat, int y, long coin, int seat)
        {


            // Random.Range with int arguments excludes the upper bound, so this picks CoinPillar_1
            // or CoinPillar_2.
            GameObject coinGo = ResourcesLoader.instance.Load("CoinPillar_" + Random.Range(1,3),plat.moneyLabel.transform,true);
            coinGo.SetActive(true);
            coinGo.name = "CoinPillar_" + id;
            int viewSeat = seat;
    
            // Seats in the lower half of the range, such as 0 and 1 when iMaxPlayers is 4, get the
            // top-placed pillar rotated 180 degrees, and y is negated so it moves down instead of
            // up.
            if (viewSeat < HNSingleton<GameConfig>.Instance.iMaxPlayers/2)
            {
                coinGo.transform.localPosition = new Vector3(45,208f,0);
                coinGo.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
                y = -y;
            }
            else
            {
                coinGo.transform.localPosition = new Vector3(45, -203f, 0);
                coinGo.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
       

            CoinPillar c = coinGo.GetComponent<CoinPillar>();
            c.CoinText.text = coin.ToString();
            // Moves by y from the placement height over 0.5 s; y = 40 on the upright branch goes
            // from -203 to -163.
            Tweener ty = coinGo.transform.DOLocalMoveY(coinGo.transform.localPosition.y + y,0.5f);
            ty.OnComplete(c.Fishish);
            HNSingleton<GameConfig>.Instance.pillarNumber++;
            return c;
        }

        void Fishish()
        {

            // The method names are passed as strings, so renaming DestroyGameObject or ItemMove
            // silently stops these calls.
            Invoke("DestroyGameObject", 4f);
       
            InvokeRepeating("ItemMove", 0.8f, 1f);
        }

        void DestroyGameObject()
        {
            Destroy(gameObject);
            // The guard keeps the counter from going below zero.
            if (HNSingleton<GameConfig>.Instance.pillarNumber > 0)
            {
                HNSingleton<GameConfig>.Instance.pillarNumber--;
            }

        }

        void ItemMove()
        {
            // Starting from x = 45, each step moves 26 left: 19, -7, -33, -59, then stops. Steps
            // at 0.8, 1.8, 2.8 and 3.8 s reach -59 just as the 4 s destroy fires.
            if (transform.localPosition.x > -52f)
            {
                gameObject.transform.DOLocalMoveX(transform.localPosition.x - 26, 0.2f);
            }
        }


   

    }
}
