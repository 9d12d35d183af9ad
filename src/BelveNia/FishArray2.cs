/// <summary>
/// 跑马灯
/// </summary>

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BelveNia
{
    public class FishArray2 : FishArrayBase
    {

        public Transform line1;
        public Transform line2;
        /// <summary>
        /// Shared cursor into the scene data: Line1Fish takes entries 0 to 99 and Line2Fish takes
        /// 100 to 199.
        /// </summary>
        int fishIndex = 0;
        CMD_S_SwitchScene sceneData;

        public Transform p11, p12, p13, p21, p22, p23;

        List<Fish> linelist_1 = new List<Fish>();
        List<Fish> linelist_2 = new List<Fish>();

        public static FishArray2 GetInstance()
        {
            var obj = ResourcesLoader.instance.Load("FishArray2", FishGameScene.instance.fishList, true);
            var item = obj.GetComponent<FishArray2>();
            return item;
        }

        void Start()
        {
            // Unlike FishArray1, the view-transformed case is the one turned 180 degrees.
            if (GameLogicTable.Instance.IsViewTran())
            {
                transform.Rotate(0, 0, 180);
            }
            else
            {
                transform.Rotate(0, 0, 0);
            }
        }



        void Line2Fish(Transform t, int dir)
        {
            for (int i = 0; i < 100; i++)
            {
                // Each line fish uses the StarFish model and id 1000; the server id is set on
                // fishId.
                Fish temp = Fish.GetInstance(1000, (int)FishKind.StarFish, Vector3.zero, 0, t);
           
                temp.transform.localEulerAngles = Vector3.zero;
                // With dir = -1, the 100 fish run from local y = 6.5 down to 6.5 - 99 × 0.13 =
                // -6.37 along the line.
                temp.transform.localPosition = new Vector3(0, i * 0.13f * dir + 6.5f, 0);
                temp.fishId = sceneData.fish_id[fishIndex];
                FishManager.instance.AddFish(temp);
                linelist_2.Add(temp);
                fishIndex++;
            }

        }

        void Line1Fish(Transform t, int dir)
        {
            for (int i = 0; i < 100; i++)
            {
                Fish temp = Fish.GetInstance(1000, (int)FishKind.StarFish, Vector3.zero, 0, t);
            
                temp.transform.localEulerAngles = new Vector3(0, 180, 0); ;
                temp.transform.localPosition = new Vector3(0, i * 0.13f * dir + 6.5f, 0);
                temp.fishId = sceneData.fish_id[fishIndex];
                FishManager.instance.AddFish(temp);
                linelist_1.Add(temp);
                fishIndex++;
            }

        }

        public override void Draw(CMD_S_SwitchScene data)
        {
            sceneData = data;
            Line1Fish(line1, -1);
            Line2Fish(line2, -1);
            // All three coroutines start now: the line fish are released on the next frame, and
            // the extra fish arrive after 2.5 s.
            StartCoroutine(StartComingFish());
            StartCoroutine(SwimForward(linelist_2, transform.up));
            StartCoroutine(SwimForward(linelist_1, -transform.up));
        }

        IEnumerator SwimForward(List<Fish> listfish, Vector3 po)
        {

            // Waiting zero seconds still defers to the next frame, after Draw has finished placing
            // both lines.
            yield return new WaitForSeconds(0);

            foreach (Fish f in listfish)
            {
                if (f != null)
                {
                    // Moving the fish to the formation's parent detaches it from its line, so
                    // later motion of the formation no longer carries it.
                    f.transform.parent = this.transform.parent;
                    if (f.gameObject.activeSelf)
                    {
                        // Random.Range with int arguments excludes the upper bound, so the speed
                        // is an integer from 5 to 9.
                        f.SwimToMid(f.transform.position, f.FaceDir(), UnityEngine.Random.Range(5, 10));
                    }

                }
            }


        }

        IEnumerator StartComingFish()
        {
            yield return new WaitForSeconds(2.5f);

            // Entries 200 to 206 enter on path 1 and entries 207 to 213 on path -1, each 5 s after
            // the previous one, so the scene data needs at least 214 entries.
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
            if (dir == 1)
            {
                Fish temp = Fish.GetInstance(id, type, Vector3.zero, 0, p11);
                temp.transform.parent = p21;
                temp.transform.localEulerAngles = new Vector3(0, 90, 0);
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                temp.gameObject.SetActive(true);
                // Path 1 runs through p11, p12 and p13; path -1 runs the mirror route p23, p22,
                // p21. Both use speed 8.
                temp.Swim(p11.position, p12.position, p13.position, delay, 8.0f);
                FishManager.instance.AddFish(temp);
            }
            else
            {
                Fish temp = Fish.GetInstance(id, type, Vector3.zero, 0, p21);
                temp.transform.parent = p21;
                temp.transform.localEulerAngles = new Vector3(0, 0, 0);
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                temp.gameObject.SetActive(true);
                temp.Swim(p23.position, p22.position, p21.position, delay, 8.0f);
                FishManager.instance.AddFish(temp);
            }


        }
        public override void Finish()
        {
            // ClearFish runs in every case; the object is destroyed only when it is active.
            FishManager.instance.ClearFish();
            if (gameObject.activeSelf)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
