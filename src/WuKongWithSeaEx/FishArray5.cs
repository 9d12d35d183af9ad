/*
 * Builds a ring formation of fish from a scene-switch message and releases it in timed waves. Draw
 * reads the message's parallel fish_id and fish_kind arrays in order. It places 234 fish on rings
 * around two rotating pivots, cricle1 and cricle2, then puts one center fish on each pivot from
 * indices 234 and 235, and starts a once-per-second counter. At counter values 18, 20, 22, 24 and
 * 26, Update detaches one of the groups c1 to c5 and sends it swimming. StopMove freezes the
 * pivots' rotation tweens for ten seconds and moves the counter back by ten, and Finish clears the
 * fish and destroys the formation two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WuKongWithSeaEx
{
    public class FishArray5 : FishArrayBase
    {
        private TweenRotation tweener1;
        private TweenRotation tweener2;
        private bool isStart;
        /// <summary>
        /// Whole seconds counted by Update since Draw. It is compared against the c*_delay release
        /// ticks and lowered by 10 in DoStopMove.
        /// </summary>
        private float count_delay;
        private float time1;
        private float time2;
        public Transform cricle1;
        public Transform cricle2;
        /// <summary>
        /// Next read position in sceneData's fish arrays. AddCricle1 advances it once per ring
        /// fish, so it reaches 234 after Draw's eight rings.
        /// </summary>
        private int fishIndex;
        private CMD_S_SwitchScene sceneData;
        /// <summary>
        /// Release ticks for groups c1 to c5, in count_delay units. Update tests them for exact
        /// equality, so they have to stay whole numbers.
        /// </summary>
        private float c1_delay = 18f;
        private float c2_delay = 20f;
        private float c3_delay = 22f;
        private float c4_delay = 24f;
        private float c5_delay = 26f;
        private List<Fish> c1 = new List<Fish>();
        private List<Fish> c2 = new List<Fish>();
        private List<Fish> c3 = new List<Fish>();
        private List<Fish> c4 = new List<Fish>();
        private List<Fish> c5 = new List<Fish>();

        public static FishArray5 GetInstance()
        {
            // Loads the FishArray5 prefab under the scene's fishList transform and returns its
            // component; Draw has to be called next to fill it.
            GameObject go = ResourcesLoader.instance.Load("FishArray5", FishGameScene.instance.fishList, true);
            FishArray5 array = go.GetComponent<FishArray5>();
            return array;
        }

        void Start()
        {
            // When IsViewTran is true, the whole formation is turned 180 degrees about z; the else
            // branch's zero rotation changes nothing.
            if (GameLogicTable.Instance.IsViewTran())
            {
                transform.Rotate(0f, 0f, 180f);
            }
            else
            {
                transform.Rotate(0f, 0f, 0f);
            }
        }

        /// <summary>
        /// 在圆环上添加一条鱼
        /// </summary>
        void AddCricle1(List<Fish> from, Transform parent, float angle, float rid, int fishType)
        {
            // Takes the next id and kind from the message. Ring fish are consumed strictly in
            // Draw's call order, so reordering the Add calls changes which fish lands on which
            // ring.
            int fishId = sceneData.fish_id[fishIndex];
            int fishKind = sceneData.fish_kind[fishIndex];
            fishIndex++;
            // The pivot is rotated temporarily so its up vector points at the slot, the fish is
            // spawned rid units along it, and the pivot angle is reset to zero once the fish
            // exists.
            parent.Rotate(Vector3.forward, angle);
            Vector3 pos = parent.up * rid + parent.position;
            Fish fish = Fish.GetInstance(fishId, fishKind, pos, fishType, null);
            if (fish == null)
            {
                return;
            }
            parent.localEulerAngles = Vector3.zero;
            if (fishKind == 24)
            {
                fish.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
            }
            // Parenting to the pivot makes the fish move with the pivot's rotation until
            // SwimForward reparents it.
            fish.transform.parent = parent;
            fish.transform.localEulerAngles = new Vector3(-angle, 90f, 0f);
            from.Add(fish);
            FishManager.instance.AddFish(fish);
        }

        void Add(List<Fish> from, float fishCount, Transform parent, float raido, int type)
        {
            for (int i = 0; i < fishCount; i++)
            {
                // Slots are spaced evenly starting at 90 degrees. With fishCount 40, i = 0 gives
                // 90 and i = 1 gives 360*1/40 + 90 = 99, and AddCricle1 rotates by the negated
                // value.
                float angle = 360 * i / fishCount + 90f;
                AddCricle1(from, parent, -angle, raido, type);
            }
        }

        public override void Draw(CMD_S_SwitchScene data)
        {
            sceneData = data;
            // Message index blocks are 0-39, 40-79, 80-119 and 120-159 (40 each), then 160-183 and
            // 184-207 (24 each), then 208-220 and 221-233 (13 each). Each GetFishType argument is
            // the first index of the block being placed.
            Add(c1, 40f, cricle2, 3.5f, GetFishType(0));
            Add(c1, 40f, cricle1, 3.5f, GetFishType(40));
            Add(c2, 40f, cricle1, 3f, GetFishType(80));
            Add(c2, 40f, cricle2, 3f, GetFishType(120));
            Add(c3, 24f, cricle2, 2.2f, GetFishType(160));
            Add(c3, 24f, cricle1, 2.2f, GetFishType(184));
            Add(c4, 13f, cricle1, 1.7f, GetFishType(208));
            Add(c4, 13f, cricle2, 1.7f, GetFishType(221));

            // The two center fish come from fixed indices 234 and 235, so the message has to hold
            // at least 236 entries. They go into c5 and are released last.
            Fish center2 = Fish.GetInstance(data.fish_id[234], data.fish_kind[234], cricle2.position, 0, cricle2.parent);
            center2.transform.parent = cricle2;
            // Keeps the spawn x and y but sets local z to -1e-05, a tiny offset from the pivot
            // plane.
            center2.transform.localPosition = new Vector3(center2.transform.localPosition.x, center2.transform.localPosition.y, -1e-05f);
            center2.transform.localEulerAngles = new Vector3(270f, 90f, 0f);
            c5.Add(center2);
            FishManager.instance.AddFish(center2);

            Fish center1 = Fish.GetInstance(data.fish_id[235], data.fish_kind[235], cricle1.position, 0, cricle1.parent);
            center1.transform.parent = cricle1;
            center1.transform.localPosition = new Vector3(center1.transform.localPosition.x, center1.transform.localPosition.y, -1e-05f);
            center1.transform.localEulerAngles = new Vector3(270f, 90f, 0f);
            c5.Add(center1);
            FishManager.instance.AddFish(center1);

            time2 = Time.realtimeSinceStartup;
            count_delay = 0f;
            isStart = true;
        }

        void Update()
        {
            if (isStart)
            {
                time1 = Time.realtimeSinceStartup;
                // Uses real time, so Time.timeScale does not slow the release schedule; each full
                // second since the last tick adds one to count_delay.
                if (time1 - time2 >= 1f)
                {
                    count_delay++;
                    time2 = time1;
                    if (c1_delay == count_delay)
                    {
                        SwimForward(c1);
                    }
                    if (c2_delay == count_delay)
                    {
                        SwimForward(c2);
                    }
                    if (c3_delay == count_delay)
                    {
                        SwimForward(c3);
                    }
                    if (c4_delay == count_delay)
                    {
                        SwimForward(c4);
                    }
                    if (c5_delay == count_delay)
                    {
                        SwimForward(c5);
                    }
                    // The counter stops after the c5 tick. If DoStopMove lowered the counter, the
                    // same ticks are simply reached ten seconds later.
                    if (count_delay >= c5_delay)
                    {
                        isStart = false;
                    }
                }
            }
        }

        void SwimForward(List<Fish> fishList)
        {
            StartCoroutine(SwimForward(fishList, 0f));
        }

        IEnumerator SwimForward(List<Fish> fishList, float delay)
        {
            yield return new WaitForSeconds(delay);
            int count = 0;
            foreach (Fish f in fishList)
            {
                if (f != null)
                {
                    // Reparenting to the formation's parent detaches the fish from the rotating
                    // pivot before it swims off at speed 10 along FaceDir.
                    f.transform.parent = transform.parent;
                    if (f.gameObject.activeSelf)
                    {
                        f.SwimForward5(f.transform.position, f.FaceDir(), 10f);
                    }
                    if (count % 2 == 0)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
            }
            // Clearing the list means each group can be released only once.
            fishList.Clear();
        }

        int GetFishType(int i)
        {
            // Returns the kind at i, or at i + 1 when i holds kind 24, so kind 24 is not used as a
            // ring's type. For example, kinds 24 and 7 at indices 0 and 1 yield 7.
            if (sceneData.fish_kind[i] == 24)
            {
                i++;
            }
            return sceneData.fish_kind[i];
        }

        IEnumerator DestoryFishArray()
        {
            yield return new WaitForSeconds(2f);
            Destroy(gameObject);
        }

        public override void Finish()
        {
            isStart = false;
            FishManager.instance.ClearFish();
            // Started by name, so the coroutine runs on this object and is stopped with it.
            StartCoroutine("DestoryFishArray");
        }

        public override void BeginMove()
        {
            // The tweener fields are assigned only in DoStopMove. StopCoroutine by name can cancel
            // a pending DoStopMove because StopMove starts it by name.
            tweener1.SetTimeScale(1);
            tweener2.SetTimeScale(1);
            StopCoroutine("DoStopMove");
        }

        public override void StopMove()
        {
            StartCoroutine("DoStopMove");
        }

        IEnumerator DoStopMove()
        {
            // Moving the counter back by ten matches the ten-second freeze, so groups not yet
            // released leave ten seconds later. For example, at tick 15 it drops to 5, and c1 goes
            // at the new tick 18, 13 seconds later instead of 3.
            count_delay = count_delay - 10f;
            tweener1 = cricle1.GetComponent<TweenRotation>();
            tweener2 = cricle2.GetComponent<TweenRotation>();
            tweener1.SetTimeScale(0);
            tweener2.SetTimeScale(0);
            yield return new WaitForSeconds(10f);
            tweener1.SetTimeScale(1);
            tweener2.SetTimeScale(1);
        }
    }
}
