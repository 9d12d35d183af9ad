/*
 * Builds two vertical lines of 100 fish each, releases them to swim off, and later sends fourteen
 * fish along two three-point paths. Draw stores the scene data and starts every coroutine in one
 * go. Two line builders share fishIndex over slots 0 to 199, two SwimForward passes wait half a
 * second, and StartComingFish reads slots 200 to 213 after 2.5 seconds. Pausing has no effect here
 * because BeginMove and StopMove are empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Tools;

namespace WuKongWithSeaEx
{
    public class FishArray2 : FishArrayBase
    {
        public Transform line1;
        public Transform line2;
        List<Fish> linelist_1 = new List<Fish>();
        List<Fish> linelist_2 = new List<Fish>();
        /// <summary>
        /// Shared by both line coroutines, so slots 0 to 199 are handed out in the order the
        /// coroutines run, not as one block of 100 per line.
        /// </summary>
        private int fishIndex = 0;

        /// <summary>
        /// 当前鱼阵鱼的数据
        /// </summary>
        CMD_S_SwitchScene sceneData;
        public Transform p11;
        public Transform p12;
        public Transform p13;
        public Transform p21;
        public Transform p22;
        public Transform p23;
        public static FishArray2 GetInstance()
        {

            GameObject obj = ResourcesLoader.instance.Load("FishArray2", FishGameScene.instance.fishList,true);
            FishArray2 tfish = obj.GetComponent<FishArray2>();
            return tfish;
        }

        void Start()
        {
            if (GameLogicTable.Instance.IsViewTran())
            {
                this.transform.Rotate(0, 0, 180);
            }
            else
            {
                this.transform.Rotate(0, 0, 0);
            }
        }

        void Line2Fish(Transform t, int dir)
        {
            StartCoroutine(Line2FishQueue(t, dir));
        }

        IEnumerator Line2FishQueue(Transform t, int dir)
        {
            for (int i = 0; i < 100; i++)
            {
                // Line fish are created with id 1000 and kind 0; only the id is then taken from
                // the scene data.
                Fish fish = Fish.GetInstance(1000, 0, Vector3.zero, 0, t);
                fish.transform.localEulerAngles = Vector3.zero;
                // With dir -1 the line runs from y = 6.5 at i = 0 down to 6.5 - 99 × 0.13 = -6.37
                // at i = 99.
                fish.transform.localPosition = new Vector3(0, i * 0.13f * dir + 6.5f, 0);
                fish.fishId = sceneData.fish_id[fishIndex];
                FishManager.instance.AddFish(fish);
                linelist_2.Add(fish);
                fishIndex++;
                // Yields after i = 0, 10, … 90, so each line is spread over ten frames and both
                // lines build side by side.
                if (i % 10 == 0) yield return new WaitForEndOfFrame();
            }
        }

        void Line1Fish(Transform t, int dir)
        {
            StartCoroutine(Line1FishQueue(t, dir));
        }

        IEnumerator Line1FishQueue(Transform t, int dir)
        {
            for (int i = 0; i < 100; i++)
            {
                Fish fish = Fish.GetInstance(1000, 0, Vector3.zero, 0, t);
                fish.transform.localEulerAngles = new Vector3(0, 180, 0);
                fish.transform.localPosition = new Vector3(0, i * 0.13f * dir + 6.5f, 0);
                fish.fishId = sceneData.fish_id[fishIndex];
                FishManager.instance.AddFish(fish);
                linelist_1.Add(fish);
                fishIndex++;
                if (i % 10 == 0) yield return new WaitForEndOfFrame();
            }
        }
        public override void Draw(CMD_S_SwitchScene data)
        {
            sceneData = data;

            Line1Fish(line1, -1);
            Line2Fish(line2, -1);
            StartCoroutine(StartComingFish());
            StartCoroutine(SwimForward(linelist_2, transform.up));
            StartCoroutine(SwimForward(linelist_1, -transform.up));
        }


        IEnumerator SwimForward(List<Fish> listfish, Vector3 po)
        {

            // Waits half a second before releasing the fish.
            yield return new WaitForSeconds(0.5f);

            int count = 0;
            foreach (Fish f in listfish)
            {
                if (f != null)
                {
                    count++;
                    // Reparented to the array's parent, so later moves of the array object no
                    // longer carry the fish.
                    f.transform.parent = transform.parent;
                    // Inactive fish are reparented but not sent swimming; the int overload of
                    // Random.Range returns 5 to 9 here.
                    if (f.gameObject.activeSelf)
                        f.SwimToMid(f.transform.position, f.FaceDir(), UnityEngine.Random.Range(5, 10));

                    // Counts only non-null fish and yields a frame after every tenth.
                    if (count % 10 == 0) yield return new WaitForEndOfFrame();
                }
            }
        }

        IEnumerator StartComingFish()
        {
            yield return new WaitForSeconds(2.5f);

            // Slots 200 to 206 take the p11 path with delays 0, 5, … 30; slots 207 to 213 take the
            // reverse path with the same delays.
            for (int i = 200; i < 207; i++)
            {
                AddFish(1, sceneData.fish_id[i], sceneData.fish_kind[i], (i - 200) * 5);
            }
            for (int i = 207; i < 214; i++)
            {
                AddFish(-1, sceneData.fish_id[i], sceneData.fish_kind[i], (i - 207) * 5);
            }
        }

        void AddFish(int dir, int id, int type, float delay)
        {
            // dir 1 swims p11 → p12 → p13 facing 90 degrees about Y; any other dir swims p23 → p22
            // → p21 facing 0 degrees; both pass 8 as the last Swim argument.
            if (dir == 1)
            {
                Fish f = Fish.GetInstance(id, type, Vector3.zero, 0, p11);
                f.transform.parent = p21;
                f.transform.localEulerAngles = new Vector3(0, 90, 0);
                f.transform.localPosition = Vector3.zero;
                f.transform.localScale = Vector3.one;
                f.gameObject.SetActive(true);
                f.Swim(p11.position, p12.position, p13.position, delay, 8);
                FishManager.instance.AddFish(f);
            }
            else
            {
                Fish f = Fish.GetInstance(id, type, Vector3.zero, 0, p21);
                f.transform.parent = p21;
                f.transform.localEulerAngles = new Vector3(0, 0, 0);
                f.transform.localPosition = Vector3.zero;
                f.transform.localScale = Vector3.one;
                f.gameObject.SetActive(true);
                f.Swim(p23.position, p22.position, p21.position, delay, 8);
                FishManager.instance.AddFish(f);
            }
        }

        IEnumerator DestoryFishArray()
        {
            yield return new WaitForSeconds(2.0f);
            Destroy(this.gameObject);
        }

        public override void Finish()
        {
            // Fish are cleared at once; the formation object itself goes two seconds later.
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
