/*
 * Builds a formation of 64 fish in eight groups of eight, each group following one of eight
 * straight routes between named child markers of five point transforms. Draw stores the server's
 * scene data, turns the formation if the view is flipped, then calls AddFish 64 times. Each call
 * takes the next slot through the shared fishIndex, spawns that fish, picks its start, aim and end
 * positions by route number, and registers it with FishManager. Finish clears fish through
 * FishManager and destroys the formation.
 */
using UnityEngine;

/// <summary>
/// 双菱形鱼阵
/// </summary>
namespace EastSeaCatching
{
    //鱼存在八个一组,分为8组
    public class FishArray4 : FishArrayBase
    {
        /// <summary>
        /// Every route starts at a child of point0 named by the route's absolute number.
        /// </summary>
        public Transform point0;    //0点
        public Transform point1;
        public Transform point2;
        public Transform point3;
        public Transform point4;

        /// <summary>
        /// This is the next slot into sceneData's fish_id and fish_kind arrays. It is only ever
        /// incremented, so one instance draws one formation.
        /// </summary>
        private int fishIndex = 0;
        private CMD_S_SwitchScene sceneData;

        public static FishArray4 GetInstance()
        {
            // Loads the FishArray4 prefab under the scene's fish list and hands back its
            // FishArray4 component.
            GameObject obj = ResourcesLoader.instance.Load("FishArray4", FishGameScene.instance.fishList, true) as GameObject;
            FishArray4 instance = obj.GetComponent<FishArray4>();
            return instance;
        }

        void Start()
        {
        }

        //创建鱼(线路(1.2.3.4.-1.-2.-3.-4),延迟时间,鱼类型,速度)
        void AddFish(int line , float delay, int fishType = 0, float spweed = 15)
        {
            // sceneData must already be set by Draw. The index advances even when spawning fails
            // below, so later fish still read their own slots.
            int fishid = sceneData.fish_id[fishIndex];
            int fishkindid= sceneData.fish_kind[fishIndex];
            fishIndex++;
            
            //创建鱼
            Fish fish = Fish.GetInstance(fishid,fishkindid, Vector3.zero, 0, point0);
            if (fish == null)
                return;
            // Fish of kind FISH_TIAN_YU get the sprite on their "obj" child tinted red.
            if (fishkindid == (int)FishType.FISH_TIAN_YU)
            {
                fish.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
            }

            Vector3 dir = Vector3.zero;      //方向开始
            Vector3 stPos = Vector3.zero;    //位置点开始
            Vector3 edPos = Vector3.zero;    //游动结束
            // Routes 1 and 2 aim at point1 and end at point3, and routes 3 and 4 aim at point2 and
            // end at point4. A negative route swaps the aim and end points. Any other value leaves
            // all three vectors at zero.
            switch (line)
            {
                case 1:
                    dir = point1.Find("1").position;
                    stPos = point0.Find("1").position;
                    edPos = point3.Find("1").position;
                    break;
                case -1:
                    dir = point3.Find("1").position;
                    stPos = point0.Find("1").position;
                    edPos = point1.Find("1").position;
                    break;

                case 2:
                    dir = point1.Find("2").position;
                    stPos = point0.Find("2").position;
                    edPos = point3.Find("2").position;
                    break;
                case -2:
                    dir = point3.Find("2").position;
                    stPos = point0.Find("2").position;
                    edPos = point1.Find("2").position;
                    break;

                case 3:
                    dir = point2.Find("3").position;
                    stPos = point0.Find("3").position;
                    edPos = point4.Find("3").position;
                    break;
                case -3:
                    dir = point4.Find("3").position;
                    stPos = point0.Find("3").position;
                    edPos = point2.Find("3").position;
                    break;

                case 4:
                    dir = point2.Find("4").position;
                    stPos = point0.Find("4").position;
                    edPos = point4.Find("4").position;
                    break;
                case -4:
                    dir = point4.Find("4").position;
                    stPos = point0.Find("4").position;
                    edPos = point2.Find("4").position;
                    break;
            }
            // The speed is 15 unless a caller passes a fourth argument.
            fish.Swim(dir, stPos, edPos, delay, spweed);            //速度固定设置15
            FishManager.instance.AddFish(fish);     //添加到一个集合里面
        }

        //按线路创建鱼阵
        public override void Draw(CMD_S_SwitchScene data)
        {
            // If the view is flipped, the formation turns 180 degrees about z before any fish is
            // placed, so AddFish reads the marker positions after the turn. The else branch
            // rotates by zero and changes nothing.
            if (GameLogicTable.Instance.IsViewTran())
            {
                transform.Rotate(0, 0, 180);
            }
            else
            {
                transform.Rotate(0, 0, 0);
            }

            this.sceneData = data;
            int d = 3;

            // Each loop spaces eight fish on one route. With d = 3, the delays here are 3, 9, 15
            // and so on up to 45 seconds.
            for (int i = 0; i < 8; ++i)
            {
                AddFish(3, i * d * 2 + 3, 0);
            }
            for (int i = 8; i < 16; ++i)
            {
                AddFish(4, (i - 8) * d * 2 + 3, 0);
            }
            for (int i = 16; i < 24; ++i)
            {
                // The spacing is 3 * 1.2 = 3.6 s, giving delays of 3, 6.6, 10.2 and so on up to
                // 28.2.
                AddFish(-2, (i - 16) * d * 1.2f + 3);
            }
            for (int i = 24; i < 32; ++i)
            {
                AddFish(-1, (i - 24) * d * 1.2f + 3);
            }

            for (int i = 32; i < 40; ++i)
            {
                // The spacing is 3 * 1.25 = 3.75 s starting from 2, giving delays of 2, 5.75 and
                // so on up to 28.25.
                AddFish(-4, (i - 32) * d * 1.25f + 2, 15);
            }
            for (int i = 40; i < 48; ++i)
            {
                AddFish(-3, (i - 40) * d * 1.25f + 2, 15);
            }
            for (int i = 48; i < 56; ++i)
            {
                AddFish(1, (i - 48) * d * 1.2f + 3);
            }
            for (int i = 56; i < 64; ++i)
            {
                AddFish(2, (i - 56) * d * 1.2f + 3);
            }
        }

        //销毁鱼阵，销毁鱼阵内鱼
        public override void Finish()
        {
            // Fish are cleared through FishManager first, then the formation object is destroyed
            // if it is active.
            FishManager.instance.ClearFish();
            if (gameObject.activeSelf)
                Destroy(gameObject);
        }
    }
}
