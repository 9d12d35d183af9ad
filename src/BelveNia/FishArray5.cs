/*
 * Draws two concentric ring sets, under cricle1 and cricle2, and releases them outward in waves.
 * Each pair of same-radius rings shares a list (c1 to c4), and the two centre fish form c5.
 * SwimForward coroutines free c1 at 18 s and each later list 2 s after the previous one, detaching
 * the fish and sending them forward at speed 10.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BelveNia
{
    /// <summary>
    /// 圆中圆阵
    /// </summary>
    public class FishArray5 : FishArrayBase
    {
        public Transform cricle1;
        public Transform cricle2;

        List<Fish> c1 = new List<Fish>();
        List<Fish> c2 = new List<Fish>();
        List<Fish> c3 = new List<Fish>();
        List<Fish> c4 = new List<Fish>();
        List<Fish> c5 = new List<Fish>();

        int fishIndex = 0;
        CMD_S_SwitchScene sceneData;

        public static FishArray5 GetInstance()
        {
            var obj = ResourcesLoader.instance.Load("FishArray5", FishGameScene.instance.fishList, true);
            var item = obj.GetComponent<FishArray5>();

            return item;
        }

        void Start()
        {
            if (GameLogicTable.Instance.IsViewTran())
            {
                transform.Rotate(0, 0, 180);
            }
            else
            {
                transform.Rotate(0, 0, 0);
            }
        }

        void AddCricle1(List<Fish> from, Transform parent, float angle, float rid, int fishType )
        {
            int fishId = sceneData.fish_id[fishIndex];
            int fishKind = sceneData.fish_kind[fishIndex];
            fishIndex++;

            parent.Rotate(Vector3.forward, angle);
            // Slot 0 is rotated by -90 degrees, so up points to the parent's right side; a quarter
            // of the way round, at -180 degrees, it points down.
            Vector3 to = parent.up * rid + parent.position;

            Fish tempFish = Fish.GetInstance(fishId, fishKind, to, fishType);

            if (tempFish == null)
                return;

            // Reset so each slot rotates from zero rather than adding to the previous slot's
            // rotation.
            parent.localEulerAngles = Vector3.zero;

            if (fishKind == (int)FishKind.DianQuan)
            {
                tempFish.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
            }
            tempFish.transform.parent = parent;
            // Negating angle undoes the negation in Add, so the x rotation equals the slot's
            // positive angle, for example 90 for slot 0.
            tempFish.transform.localEulerAngles = new Vector3(-angle, 90, 0);
            from.Add(tempFish);
            FishManager.instance.AddFish(tempFish);

        }

        void Add(List<Fish> from, float fishCount, Transform parent, float raido, int type)
        {
            for (int i = 0; i < fishCount; i++)
            {

                float angle = 360 * i / (fishCount) + 90; ;

                AddCricle1(from, parent, (-angle), raido, type);
            }


        }

        public override void Draw(CMD_S_SwitchScene data)
        {
            sceneData = data;
            // Each Add call continues fishIndex: c1 takes entries 0 to 79, c2 takes 80 to 159, c3
            // takes 160 to 207 and c4 takes 208 to 233.
            Add(c1, 40, cricle2, 3.5f, GetFishType(0));
            Add(c1, 40, cricle1, 3.5f, GetFishType(40));
            Add(c2, 40, cricle1, 3f, GetFishType(80));
            Add(c2, 40, cricle2, 3f, GetFishType(120));
            Add(c3, 24, cricle2, 2.2f, GetFishType(160));
            Add(c3, 24, cricle1, 2.2f, GetFishType(184));
            Add(c4, 13, cricle1, 1.7f, GetFishType(208));
            Add(c4, 13, cricle2, 1.7f, GetFishType(221));

            // If either centre fish fails to spawn, Draw returns before any SwimForward coroutine
            // starts, so no ring is released.
            Fish t1 = Fish.GetInstance(data.fish_id[235], data.fish_kind[235], cricle2.position, 0);

            if (t1 == null)
                return;

            t1.transform.parent = cricle2;
            t1.transform.localPosition = new Vector3(t1.transform.localPosition.x, t1.transform.localPosition.y, -1);
            t1.transform.localEulerAngles = new Vector3(270, 90, 0);
            c5.Add(t1);
            FishManager.instance.AddFish(t1);

            Fish t = Fish.GetInstance(data.fish_id[234], data.fish_kind[234], cricle1.position, 0);

            if (t == null)
                return;

            t.transform.parent = cricle1;
            t.transform.localPosition = new Vector3(t.transform.localPosition.x,t.transform.localPosition.y, -1);
            t.transform.localEulerAngles = new Vector3(270, 90, 0);
            FishManager.instance.AddFish(t);
            c5.Add(t);

            StartCoroutine(SwimForward(c1, 18f));
            StartCoroutine(SwimForward(c2, 20f));
            StartCoroutine(SwimForward(c3, 22f));
            StartCoroutine(SwimForward(c4, 24f));
            StartCoroutine(SwimForward(c5, 26f));



        }

        IEnumerator SwimForward(List<Fish> fishList, float delay)
        {
            yield return new WaitForSeconds(delay);

            foreach (Fish f in fishList)
            {
                if (f != null)
                {
                    // Reparenting to the formation's parent detaches the fish, so it moves on its
                    // own from its current world position.
                    f.transform.parent = this.transform.parent;
                    if (f.gameObject.activeSelf)
                    {
                        f.SwimForward(f.transform.position, f.FaceDir(), 10);
                    }

                }
            }
            // Cleared after release so the list keeps no references to the fish it has let go.
            fishList.Clear();
        }

        int GetFishType(int i)
        {
            // Only one entry is skipped: a DianQuan at i yields the kind at i + 1.
            if (sceneData.fish_kind[i] == (int)FishKind.DianQuan)
            {
                i++;
            }
            return sceneData.fish_kind[i];
        }

        public override void Finish()
        {
            FishManager.instance.ClearFish();
            if (gameObject.activeSelf)
            {
                Destroy(this.gameObject);
            }

        }

    }
}
