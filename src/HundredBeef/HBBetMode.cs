/*
 * Draws bet chips flying onto the table. Awake finds the four area anchors, six start points for
 * the player's own chips, four start points for others' chips and the CoinFirst parent, and
 * attaches HBBetDesk to BetArea so area clicks start working. InstanceCoinDemo loads a chip,
 * parents it under CoinFirst, places it at a start point chosen by who bet, and moves it with a
 * DOTween tween to a random spot around the area anchor. DeletCoinList removes every chip under
 * CoinFirst.
 */
using UnityEngine;
using Tools;
using DG.Tweening;

namespace HundredBeef
{
    public class HBBetMode : SingletonMono<HBBetMode>
    {
        private Transform eastCoins;
        private Transform southCoins;
        private Transform westCoins;
        private Transform northCoins;

        private Transform CoinFirstWeiZhi;
        //出生偏移范围
        private float randomRangeX = 0.5f;
        private float randomRangeY = 0.5f;
        GameObject coimDemos;

        /// <summary>
        /// One start point per coin type 0 to 5, used for the player's own chips.
        /// </summary>
        private Transform[] MyCoinWeiZhis = new Transform[6];

        /// <summary>
        /// Start points for other players' chips; one is picked at random per chip.
        /// </summary>
        private Transform[] otherCoinFirstWeiZhi = new Transform[4];

        /// <summary>
        /// Grows with every chip so later chips draw above earlier ones; nothing here resets it.
        /// </summary>
        private int sortLayer = 0;

        private void Awake()
        {
            eastCoins = transform.Find("EastShow");
            if (eastCoins == null)
            {
                Debug.LogError("No Such Object");
            }

            southCoins = transform.Find("SouthShow");
            if (southCoins == null)
            {
                Debug.LogError("No Such Object");
            }

            westCoins = transform.Find("WestShow");
            if (westCoins == null)
            {
                Debug.LogError("No Such Object");
            }

            northCoins = transform.Find("NorthShow");
            if (northCoins == null)
            {
                Debug.LogError("No Such Object");
            }

            for (int i = 0; i < 6; i++)
            {
                MyCoinWeiZhis[i] = transform.Find("MyCoinWeiZhis/Coin" + i);
            }

            for (int i = 0; i < 4; i++)
            {
                otherCoinFirstWeiZhi[i] = transform.Find("otherCoinFirstWeiZhi" + i);
            }


            CoinFirstWeiZhi = transform.Find("CoinFirst");
            if (CoinFirstWeiZhi == null)
            {
                Debug.LogError("No Such Object");
            }

            //挂脚本
            Transform betAreaTrans = transform.Find("BetArea");
            if (betAreaTrans == null)
                Debug.LogError("no BetArea");
            // HBBetDesk's Awake is what wires the four area click handlers.
            betAreaTrans.gameObject.AddComponent<HBBetDesk>();
        }

        public void InstanceCoinDemo(int coinType, int iArea, int byStation)
        {

            Transform parentTran = null;
            // iArea must be 0 to 3, the same numbering HBBetDesk sends.
            switch (iArea)
            {
                case 0:
                    parentTran = eastCoins;
                    break;
                case 1:
                    parentTran = southCoins;
                    break;
                case 2:
                    parentTran = westCoins;
                    break;
                case 3:
                    parentTran = northCoins;
                    break;
                default:
                    break;
            }
            // coimDemos refers only to the chip from the latest call.
            coimDemos = Singleton<ResoucesLoader>.GetInstance.Load("Pai/coinDemo").gameObject;
            SpriteRenderer coinSprite;
            coinSprite = coimDemos.GetComponent<SpriteRenderer>();
            coinSprite.sortingOrder = sortLayer++;
            Sprite sptCoin = HNSingleton<ResourceCacheManager>.Instance.GetSprite("chip" + coinType.ToString());
            coinSprite.sprite = sptCoin;
            coimDemos.SetActive(true);
            #region old mothed
            // Every chip hangs under CoinFirst so DeletCoinList can clear them in one pass; the
            // local reset here is replaced by the world position set next.
            coimDemos.transform.parent = CoinFirstWeiZhi;
            coimDemos.transform.localScale = new Vector3(1, 1, 1);
            coimDemos.transform.localEulerAngles = new Vector3(0, 0, 0);
            coimDemos.transform.localPosition = Vector3.zero;
            #endregion
            //判断是自己还是其他人下注
            if (byStation == GameLogicTable.Instance.MySeatNo)
            {
                // The player's own chip starts at the point for its coin type, e.g. type 2 starts
                // at MyCoinWeiZhis[2], so coinType must be 0 to 5 here.
                coimDemos.transform.position = MyCoinWeiZhis[coinType].position;
                Transform trans = coimDemos.transform.Find("chuimatuowei");
                coimDemos.name = "MyCoinDemos";
                if (trans != null)
                    trans.gameObject.SetActive(true);
            }
            else
            {
                // Integer Random.Range excludes its upper bound, so indices 0 to 3 are picked.
                coimDemos.transform.position = otherCoinFirstWeiZhi[Random.Range(0, 4)].position;
            }

            //出生位置偏移
            Vector3 pos = new Vector3(Random.Range(parentTran.position.x - randomRangeX, parentTran.position.x + randomRangeX),
                Random.Range(parentTran.position.y - randomRangeY, parentTran.position.y + randomRangeY),
                parentTran.position.z);
            // Landing point is the anchor with x and y each moved by up to 0.5, z kept; e.g.
            // anchor (2, 1) lands within x 1.5 to 2.5 and y 0.5 to 1.5, reached in 0.5 seconds.
            Tweener tween = coimDemos.transform.DOMove(pos, 0.5f);
        }

        public void DeletCoinList()
        {
            DeleteCoinItemListFromParent(CoinFirstWeiZhi);
        }

        void DeleteCoinItemListFromParent(Transform parent)
        {
            // Destroy takes effect after the frame, so every child is still visited.
            foreach (Transform item in parent)
            {
                GameObject.Destroy(item.gameObject);
            }
        }
    }
}
