/*
 * Sends 64 fish across the screen along eight three-point routes, eight fish per route, with
 * staggered start delays. Draw applies the view rotation, stores the scene data and calls AddFish
 * 64 times. Each AddFish call takes the next slot through fishIndex, spawns the fish under
 * point0's parent and picks its route from named children of the point fields. Pausing has no
 * effect because BeginMove and StopMove are empty. Finish clears the fish and destroys the object
 * after two seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Tools;

namespace WuKongWithSeaEx
{
    public class FishArray4 : FishArrayBase
    {
        public Transform point0;
        public Transform point1;
        public Transform point2;
        public Transform point3;
        public Transform point4;

        private int fishIndex = 0;

        /// <summary>
        /// 当前鱼阵鱼的数据
        /// </summary>
        CMD_S_SwitchScene sceneData;
        public static FishArray4 GetInstance()
        {
            GameObject obj = ResourcesLoader.instance.Load("FishArray4", FishGameScene.instance.fishList,true);
            FishArray4 tfish = obj.GetComponent<FishArray4>();
            return tfish;
        }
        /// <summary>
        /// Empty; the view rotation is applied in Draw instead.
        /// </summary>
        void Start()
        {

        }

        private void AddFish(int line, float delay, int fishType = 0,float spweed = 15)
        {
            int fishid = sceneData.fish_id[fishIndex];
            int kind = sceneData.fish_kind[fishIndex];
            // Slots are used in call order, so the group order in Draw decides which id goes on
            // which route.
            fishIndex++;
            Fish fish = Fish.GetInstance(fishid, kind, Vector3.zero,0,point0.parent);
            fish.transform.localEulerAngles = Vector3.zero;
            fish.transform.localPosition = Vector3.zero;
            fish.transform.localScale = Vector3.one;
            if (kind == 24)
            {
                fish.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
            }
            Vector3 startPos = Vector3.zero;
            Vector3 middlePos = Vector3.zero;
            Vector3 endPos = Vector3.zero;
            switch (line)
            {
                case 1:
                    startPos = point1.Find("1").position;
                    middlePos = point0.Find("1").position;
                    endPos = point3.Find("1").position;
                    break;
                case -1:
                    startPos = point3.Find("1").position;
                    middlePos = point0.Find("1").position;
                    endPos = point1.Find("1").position;
                    break;
                case 2:
                    startPos = point1.Find("2").position;
                    middlePos = point0.Find("2").position;
                    endPos = point3.Find("2").position;
                    break;
                case -2:
                    startPos = point3.Find("2").position;
                    middlePos = point0.Find("2").position;
                    endPos = point1.Find("2").position;
                    break;
                case 3:
                    startPos = point2.Find("3").position;
                    middlePos = point0.Find("3").position;
                    endPos = point4.Find("3").position;
                    break;
                case -3:
                    startPos = point4.Find("3").position;
                    middlePos = point0.Find("3").position;
                    endPos = point2.Find("3").position;
                    break;
                case 4:
                    startPos = point2.Find("4").position;
                    middlePos = point0.Find("4").position;
                    endPos = point4.Find("4").position;
                    break;
                case -4:
                    startPos = point4.Find("4").position;
                    middlePos = point0.Find("4").position;
                    endPos = point2.Find("4").position;
                    break;
            }
            fish.Swim(startPos, middlePos, endPos, delay,spweed);
            FishManager.instance.AddFish(fish);
        }
        public override void Draw(CMD_S_SwitchScene data)
        {
            if (GameLogicTable.Instance.IsViewTran())
            {
                this.transform.Rotate(0, 0, 180);
            }
            else
            {
                this.transform.Rotate(0, 0, 0);
            }
            sceneData = data;
            // For routes 3 and 4 the k-th fish (k = 0..7) waits k × 3 × 2 + 3: 3, 9, … 45 seconds.
            // Groups using 1.2 give 3, 6.6, … 28.2, and groups using 1.25 with +2 give 2, 5.75, …
            // 28.25.
            float delay1 = 3;
            // Slots go group by group: 0–7 on route 3, 8–15 on 4, 16–23 on -2, 24–31 on -1, 32–39
            // on -4, 40–47 on -3, 48–55 on 1 and 56–63 on 2.
            for (int i = 0; i < 8; i++)
            {
                AddFish(3, i * delay1 * 2 + 3, 0);
            }
            for (int i = 8; i < 16; i++)
            {
                AddFish(4, (i - 8) * delay1 * 2 + 3, 0);
            }
            for (int i = 16; i < 24; i++)
            {
                AddFish(-2, (i - 16) * delay1 * 1.2f + 3, 0);
            }
            for (int i = 24; i < 32; i++)
            {
                AddFish(-1, (i - 24) * delay1 * 1.2f + 3, 0);
            }
            for (int i = 32; i < 40; i++)
            {
                AddFish(-4, (i - 32) * delay1 * 1.25f + 2, 15);
            }
            for (int i = 40; i < 48; i++)
            {
                AddFish(-3, (i - 40) * delay1 * 1.25f + 2, 15);
            }
            for (int i = 48; i < 56; i++)
            {
                AddFish(1, (i - 48) * delay1 * 1.2f + 3, 0);
            }
            for (int i = 56; i < 64; i++)
            {
                AddFish(2, (i - 56) * delay1 * 1.2f + 3, 0);
            }
        }

        IEnumerator DestoryFishArray()
        {
            yield return new WaitForSeconds(2.0f);
            Destroy(this.gameObject);
        }

        public override void Finish()
        {
            // Fish are cleared at once; the formation object is destroyed two seconds later.
            FishManager.instance.ClearFish();
            StartCoroutine("DestoryFishArray");
        }

        /// <summary>
        /// 开始移动
        /// </summary>
        public override void BeginMove()
        {
        }

        /// <summary>
        /// 停止移动
        /// </summary>
        public override void StopMove()
        {
        }
    }

}
