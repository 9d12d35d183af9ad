/*
 * Runs a four-lane swim pattern. Draw turns the formation for the view, then queues 64 fish, eight
 * per lane direction, each swimming from a start marker through a point0 marker to the opposite
 * marker after a staggered delay. Lanes 1 and 2 run between point1 and point3, lanes 3 and 4 run
 * between point2 and point4, and a negative lane number reverses the direction.
 */
using UnityEngine;

namespace BelveNia
{
    /// <summary>
    /// 丰字
    /// </summary>
    public class FishArray4 : FishArrayBase
    {

        public Transform point0;
        public Transform point1;
        public Transform point2;
        public Transform point3;
        public Transform point4;

        int fishIndex = 0;
        CMD_S_SwitchScene sceneData;

        public static FishArray4 GetInstance()
        {
            var obj = ResourcesLoader.instance.Load("FishArray4", FishGameScene.instance.fishList, true);
        
            var item = obj.GetComponent<FishArray4>();

            return item;
        }

        /// <summary>
        /// Left empty; the view rotation is applied in Draw, so the marker positions already
        /// reflect it when the swim paths are read.
        /// </summary>
        void Start()
        {
        }

        void AddFish(int line, float delay, int fishType = 0,float spweed = 15)
        {

            // Entries are taken in call order through fishIndex: lane 3 gets entries 0 to 7, lane
            // 4 gets 8 to 15, and so on up to entry 63.
            int fishId = sceneData.fish_id[fishIndex];
            int fishKind = sceneData.fish_kind[fishIndex];

            fishIndex++;

            Fish tempFish = Fish.GetInstance(fishId, fishKind, Vector3.zero, 0, point0);

            if (tempFish == null)
                return;

            if (fishKind == (int)FishKind.DianQuan)
            {
                tempFish.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
            }


            // A line value that matches no case leaves all three waypoints at the origin.
            Vector3 from = Vector3.zero;
            Vector3 to = Vector3.zero;
            Vector3 back = Vector3.zero;


            switch (line)
            {
                case 1:
                    from = point1.Find("1").position;
                    to = point0.Find("1").position;
                    back = point3.Find("1").position;
                    break;
                case -1:
                    from = point3.Find("1").position;
                    to = point0.Find("1").position;
                    back = point1.Find("1").position;
                    break;
                case 2:
                    from = point1.Find("2").position;
                    to = point0.Find("2").position;
                    back = point3.Find("2").position;
                    break;
                case -2:
                    from = point3.Find("2").position;
                    to = point0.Find("2").position;
                    back = point1.Find("2").position;
                    break;
                case 3:
                    from = point2.Find("3").position;
                    to = point0.Find("3").position;
                    back = point4.Find("3").position;
                    break;
                case -3:
                    from = point4.Find("3").position;
                    to = point0.Find("3").position;
                    back = point2.Find("3").position;
                    break;
                case 4:
                    from = point2.Find("4").position;
                    to = point0.Find("4").position;
                    back = point4.Find("4").position;
                    break;
                case -4:
                    from = point4.Find("4").position;
                    to = point0.Find("4").position;
                    back = point2.Find("4").position;
                    break;
            }
            // Every call in Draw leaves the speed at its default of 15.
            tempFish.Swim(from, to, back, delay, spweed);
            FishManager.instance.AddFish(tempFish);


        }


        public override void Draw(CMD_S_SwitchScene data)
        {
            if (GameLogicTable.Instance.IsViewTran())
            {
                transform.Rotate(0, 0, 180);
            }
            else
            {
                transform.Rotate(0, 0, 0);
            }
            sceneData = data;
            // Delay examples: lanes 3 and 4 use i × 6 + 3, giving 3 to 45 s. Lanes -1, -2, 1 and 2
            // use i × 3.6 + 3, giving 3 to 28.2 s. Lanes -3 and -4 use i × 3.75 + 2, giving 2 to
            // 28.25 s.
            int x = 3;
            for (int i = 0; i < 8; i++)
            {
                AddFish(3, i * x*2.0f + 3.0f);
            }

            for (int i = 8; i < 16; i++)
            {
                AddFish(4, (i - 8) * x*2.0f + 3.0f);
            }

            for (int i = 16; i < 24; i++)
            {
                AddFish(-2, (i - 16) * x * 1.2f + 3.0f);
            }

            for (int i = 24; i < 32; i++)
            {
                AddFish(-1, (i - 24) * x*1.2f + 3.0f);
            }

            for (int i = 32; i < 40; i++)
            {
                // The third argument here goes to fishType, not to the speed.
                AddFish(-4, (i - 32) * x*1.25f+2, 15);
            }

            for (int i = 40; i < 48; i++)
            {
                AddFish(-3, (i - 40) * x * 1.25f + 2, 15);
            }

            for (int i = 48; i < 56; i++)
            {
                AddFish(1, (i - 48) * x*1.2f+3 ,0);
            }

            for (int i = 56; i < 64; i++)
            {
                AddFish(2, (i - 56) * x *1.2f+3, 0);
            }

        }


        public override void Finish()
        {
            // ClearFish runs in every case; the prefab is destroyed only if it is active.
            FishManager.instance.ClearFish();

            if (gameObject.activeSelf)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
