/*
 * Draws two disks of fish on cricle1 and cricle2, each made of three rings of 50, 40 and 30 fish
 * around one fish in the middle. Draw reads 242 scene slots in order through fishIndex: 0 to 120
 * for the first disk and 121 to 241 for the second. Fish on cricle1 face 270 degrees about Y and
 * those on cricle2 face 90. StopMove freezes both circles' tweens for ten seconds and BeginMove
 * releases them early. Finish clears the fish and destroys the object after two seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Tools;

namespace WuKongWithSeaEx
{
    public class FishArray3 : FishArrayBase
    {
        private TweenPosition tweener1;
        private TweenPosition tweener2;
        public Transform cricle1;
        public Transform cricle2;

        /// <summary>
        /// Next slot read by AddCricle1 and AddCricle2; Draw also advances it by hand after the
        /// first centre fish.
        /// </summary>
        private int fishIndex = 0;

        /// <summary>
        /// 当前鱼阵鱼的数据
        /// </summary>
        CMD_S_SwitchScene sceneData;
        private void Add1(float fishCount, Transform parent, float raido, int fishType)
        {
            for (int i = 0; i < fishCount; i++)
            {
                // 360 * i is an int divided by the float count; for 40 fish the step is 9 degrees.
                float angle = 360 * i / fishCount;
                AddCricle1(parent, -angle, raido,fishType);
            }
        }
        private void Add2(float fishCount, Transform parent, float raido, int fishType)
        {
            for (int i = 0; i < fishCount; i++)
            {
                float angle = 360 * i / fishCount;
                AddCricle2(parent, -angle, raido, fishType);
            }
        }
        public static FishArray3 GetInstance()
        {
            GameObject obj = ResourcesLoader.instance.Load("FishArray3", FishGameScene.instance.fishList,true);
            FishArray3 tfish = obj.GetComponent<FishArray3>();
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
        private void AddCricle1(Transform parent, float angle, float rid, int ftype)
        {
            // Rotate, sample parent.right, then reset localEulerAngles, so the angles do not
            // accumulate across calls.
            parent.Rotate(Vector3.forward, angle);
            Vector3 fishpos = parent.right * rid + parent.position;

            int fishid = sceneData.fish_id[fishIndex];
            int kind = sceneData.fish_kind[fishIndex];

            // Advanced before the null check, so a missing fish keeps later slots aligned.
            fishIndex++;

            Fish f = Fish.GetInstance(fishid, kind, fishpos, ftype);
            if (f == null)
            {
                return;
            }
            if (kind == 24)
            {
                f.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
            }
            parent.localEulerAngles = Vector3.zero;
            f.transform.localEulerAngles = new Vector3(0, 270, 0);
            f.transform.parent = parent;
            if (f != null)
            {
                FishManager.instance.AddFish(f);
            }
        }
        private void AddCricle2(Transform parent, float angle, float rid,int ftype)
        {
            parent.Rotate(Vector3.forward, angle);
            Vector3 fishpos = parent.right * rid + parent.position;

            int fishid = sceneData.fish_id[fishIndex];
            int kind = sceneData.fish_kind[fishIndex];

            fishIndex++;

            Fish f = Fish.GetInstance(fishid, kind, fishpos, ftype);
            if (f == null)
            {
                return;
            }
            if (kind == 24)
            {
                f.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
            }
            parent.localEulerAngles = Vector3.zero;
            f.transform.localEulerAngles = new Vector3(0, 90, 0);
            f.transform.parent = parent;
            if (f != null)
            {
                FishManager.instance.AddFish(f);
            }
        }
        public override void Draw(CMD_S_SwitchScene data)
        {
            sceneData = data;
            // Rings of 50, 40 and 30 use slots 0 to 49, 50 to 89 and 90 to 119, each typed by
            // GetFishType at its first slot.
            Add1(50, cricle1, 3.7f, GetFishType(0));
            Add1(40, cricle1, 2.9f, GetFishType(50));
            Add1(30, cricle1, 2.1f, GetFishType(90));
            // The centre fish reads slot 120 directly rather than going through AddCricle1, so
            // fishIndex is moved by hand to 121, where the second disk begins.
            Fish t = Fish.GetInstance(data.fish_id[120], data.fish_kind[120], cricle1.position);
            t.transform.parent = cricle1;
            t.transform.localEulerAngles = new Vector3(0, 270, 0);
            fishIndex++;
           
            // The second disk uses slots 121 to 170, 171 to 210 and 211 to 240, with its centre
            // fish at 241.
            Add2(50, cricle2, 3.7f, GetFishType(121));
            Add2(40, cricle2, 2.9f, GetFishType(171));
            Add2(30, cricle2, 2.1f, GetFishType(211));
            Fish t1 = Fish.GetInstance(data.fish_id[241], data.fish_kind[241], cricle2.position);
            t1.transform.parent = cricle2;
            t1.transform.localEulerAngles = new Vector3(0, 90, 0);
            // Both centre fish are registered only after all rings are placed.
            FishManager.instance.AddFish(t1);
            FishManager.instance.AddFish(t);
        }

        /// <summary>
        /// Returns the kind at slot i, or at i + 1 when slot i holds 24; if slots 50 and 51 hold 24
        /// and 7, the 40-fish ring gets 7.
        /// </summary>
        private int GetFishType(int i)
        {
            if (sceneData.fish_kind[i] == 24)
            {
                i++;
            }
            
            return sceneData.fish_kind[i];
        }
        IEnumerator DestoryFishArray()
        {
            yield return new WaitForSeconds(2.0f);
            Destroy(this.gameObject);
        }

        public override void Finish()
        {
            FishManager.instance.ClearFish();
            StartCoroutine("DestoryFishArray");
        }

        /// <summary>
        /// 开始移动
        /// </summary>
        public override void BeginMove()
        {
            tweener1.SetTimeScale(1);
            tweener2.SetTimeScale(1);
            StopCoroutine("DoStopMove");
        }

        /// <summary>
        /// 停止移动
        /// </summary>
        public override void StopMove()
        {
            StartCoroutine("DoStopMove");
        }

        IEnumerator DoStopMove()
        {
            // Both circle tweens are frozen together for ten seconds.
            tweener1 = cricle1.GetComponent<TweenPosition>();
            tweener2 = cricle2.GetComponent<TweenPosition>();
            tweener1.SetTimeScale(0);
            tweener2.SetTimeScale(0);
            yield return new WaitForSeconds(10);
            tweener1.SetTimeScale(1);
            tweener2.SetTimeScale(1);
        }
    }

}
