/*
 * Lays out one scene's fish as six rings on prefab transforms plus one fish in the middle, and
 * slides the whole group with a TweenPosition. GetInstance loads the prefab and sets the tween's
 * endpoints by view side. Draw then reads the 210 scene slots 0 to 209 in ring order. StopMove
 * freezes the tween for ten seconds and BeginMove releases it early. Finish clears the fish and
 * destroys the object two seconds later.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Tools;

namespace WuKongWithSeaEx
{
    public class FishArray1 : FishArrayBase
    {
        /// <summary>
        /// Assigned only inside DoStopMove.
        /// </summary>
        private TweenPosition tweener;
        public Transform cricle1;
        public Transform cricle2;
        public Transform cricle3;
        public Transform cricle4;
        public Transform cricle5;
        public Transform cricle6;
        public Transform bigFish;

        /// <summary>
        /// Slot in fish_id and fish_kind read by the next AddCricle1 call; Add snaps it back to
        /// fishIndex after each ring.
        /// </summary>
        private int tempIndex = 0;

        /// <summary>
        /// Total slots used by the rings drawn so far.
        /// </summary>
        private int fishIndex = 0;

        /// <summary>
        /// Per-ring kind chosen in Draw and passed as the fourth argument of Fish.GetInstance.
        /// </summary>
        private int fishType = 0;

        CMD_S_SwitchScene sceneData;

        public static FishArray1 GetInstance()
        {
            GameObject obj = ResourcesLoader.instance.Load("FishArray1", FishGameScene.instance.fishList,true);
            // With IsViewTran true the tween runs from x = -11 to 11; otherwise it runs from 11 to
            // -11.
            if (GameLogicTable.Instance.IsViewTran())
            {
                obj.transform.localPosition = new Vector3(-11, 0, 0);
                obj.transform.GetComponent<TweenPosition>().Form = new Vector3(-11, 0, 0);
                obj.transform.GetComponent<TweenPosition>().To = new Vector3(11, 0, 0);
            }
            else
            {
                obj.transform.localPosition = new Vector3(11, 0, 0);
                obj.transform.GetComponent<TweenPosition>().Form = new Vector3(11, 0, 0);
                obj.transform.GetComponent<TweenPosition>().To = new Vector3(-11, 0, 0);
            }
            // Turned off and back on only after both endpoints are written.
            obj.transform.GetComponent<TweenPosition>().enabled = false;
            obj.transform.GetComponent<TweenPosition>().enabled = true;
            FishArray1 tfish = obj.GetComponent<FishArray1>();
            return tfish;
        }

        void Start()
        {
            if (GameLogicTable.Instance.IsViewTran())
            {
                // Rotate is relative, so the else branch's zero rotation leaves the object
                // unchanged.
                this.transform.Rotate(0, 0, 180);
            }
            else
            {
                this.transform.Rotate(0, 0, 0);
            }
        }

        /// <summary>
        /// 向鱼阵中心方向的第一圈添加鱼
        /// </summary>
        private void AddCricle1(Transform parent, float angle, float rid)
        {
            // Rotate, sample parent.right, then reset localEulerAngles to zero: the reset makes
            // each call's angle measured from the same start, instead of adding up across calls.
            parent.Rotate(Vector3.forward, angle);
            Vector3 fishpos = parent.right * rid + parent.position;

            int fishid = sceneData.fish_id[tempIndex];

            int kind = sceneData.fish_kind[tempIndex];

            // Advanced before the null check, so a fish that fails to spawn still uses up its
            // slot.
            tempIndex++;
            parent.localEulerAngles = Vector3.zero;

            // Spawned with id 1000; the real id from the scene data is assigned a few lines below.
            Fish f = Fish.GetInstance(1000, kind, fishpos, fishType);
            if (f == null)
            {
                return;
            }
            f.transform.parent = parent;
            f.transform.localEulerAngles = new Vector3(180, 90.0f, 0);
            f.fishId = fishid;
            FishManager.instance.AddFish(f);
            // Entries of kind 24 are tinted red.
            if (kind == 24)
            {
                f.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red; 
            }
        }

        void Add(float fishCount, Transform parent, float raido)
        {
            for (int i = 0; i < fishCount; i++)
            {
                // fishCount is a float, so this is float division; for 17 fish the step is about
                // 21.18 degrees.
                float angle = 360 * (i / fishCount);
                AddCricle1(parent, -angle, raido);
            }
            fishIndex += (int)fishCount;
            tempIndex = fishIndex;
        }

        public override void Draw(CMD_S_SwitchScene data)
        {
            sceneData = data;
            // Each ring's type is the kind at its first slot, or at the second slot when the first
            // is 24. Slots 0, 100, 117, 134, 164 and 194 start the rings of 100, 17, 17, 30, 30
            // and 15 fish.
            fishType = data.fish_kind[0];
            if (fishType == 24)
            {
                fishType = data.fish_kind[1];
            }
            Add(100, cricle1, 3.7f);
            fishType = data.fish_kind[100];
            if (fishType == 24)
            {
                fishType = data.fish_kind[101];
            }
            Add(17, cricle6, 1f);
            fishType = data.fish_kind[117];
            if (fishType == 24)
            {
                fishType = data.fish_kind[118];
            }
            Add(17, cricle3, 1f);
            fishType = data.fish_kind[134];
            if (fishType == 24)
            {
                fishType = data.fish_kind[135];
            }
            Add(30, cricle5, 1f);
            fishType = data.fish_kind[164];
            if (fishType == 24)
            {
                fishType = data.fish_kind[165];
            }
            Add(30, cricle4, 1f);
            fishType = data.fish_kind[194];
            if (fishType == 24)
            {
                fishType = data.fish_kind[195];
            }
            Add(15, cricle2, 1f);

            // Slot 209, right after the 209 ring fish, is the centre fish. It is parented to
            // cricle2 but placed at cricle1's local x and y, with a tiny negative z.
            Fish f = Fish.GetInstance(data.fish_id[209], data.fish_kind[209], cricle2.position, 0, cricle2.parent);
            f.transform.parent = cricle2;
            f.transform.localEulerAngles = new Vector3(90, 90, 0);
            f.transform.localPosition = new Vector3(cricle1.transform.localPosition.x,cricle1.transform.localPosition.y,-0.00001f);
            f.transform.localScale = Vector3.one;
            FishManager.instance.AddFish(f);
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
            // Restores full tween speed at once.
            tweener.SetTimeScale(1);
            // StopCoroutine by name only stops coroutines started with a string, which is why
            // StopMove starts DoStopMove by name.
            StopCoroutine("DoStopMove");
        }

        /// <summary>
        /// 停止移动
        /// </summary>
        public override void StopMove()
        {
            StartCoroutine("DoStopMove");
        }

        /// <summary>
        /// Pauses the tween for ten seconds, then resumes it, unless BeginMove stops this coroutine
        /// first.
        /// </summary>
        IEnumerator DoStopMove()
        {
            tweener = gameObject.transform.GetComponent<TweenPosition>();
            tweener.SetTimeScale(0);
            yield return new WaitForSeconds(10);
            tweener.SetTimeScale(1);
        }
    }
}
