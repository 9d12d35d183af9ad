/*
 * Draws two ring formations, one under cricle1 and one under cricle2. Each has rings of 50, 40 and
 * 30 fish at radii 3.7, 2.9 and 2.1 around one centre fish. Draw consumes scene entries in order:
 * 0 to 119 for the first rings, 120 for its centre, 121 to 240 for the second rings and 241 for
 * its centre, so the data needs at least 242 entries.
 */
using UnityEngine;

namespace BelveNia
{
    /// <summary>
    /// 圆阵
    /// </summary>
    public class FishArray3 : FishArrayBase
    {

        public Transform cricle1;
        public Transform cricle2;

        int fishIndex = 0;
        CMD_S_SwitchScene sceneData;

        public static FishArray3 GetInstance()
        {
            var obj = ResourcesLoader.instance.Load("FishArray3", FishGameScene.instance.fishList, true);
        
            var item = obj.GetComponent<FishArray3>();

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

        void AddCricle1(Transform parent, float angle, float rid, int ftype)
        {
            // Rotating the parent points its right axis at the slot angle, and the point at radius
            // rid along that axis is taken. The rotation is reset to zero once the fish spawns, so
            // angles do not add up across slots.
            parent.Rotate(Vector3.forward, angle);
            Vector3 to = parent.right * rid + parent.position;

            int fishId = sceneData.fish_id[fishIndex];
            int fishKind = sceneData.fish_kind[fishIndex];

            // Advanced before the spawn, so a failed spawn still uses up its entry.
            fishIndex++;
            Fish tempFish = Fish.GetInstance(fishId, fishKind, to, ftype);

            if (tempFish == null)
                return;

            // DianQuan fish are tinted red through the sprite on their obj child.
            if (fishKind == (int)FishKind.DianQuan)
            {
                tempFish.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
            }


            parent.localEulerAngles = Vector3.zero;
            // Fish on cricle1 get a 270-degree turn about y; AddCricle2 leaves the spawned
            // rotation as it is.
            tempFish.transform.localEulerAngles = new Vector3(0, 270, 0);
            tempFish.transform.parent = parent;

            if (tempFish != null)
            {
                FishManager.instance.AddFish(tempFish);
            }

        }

        void AddCricle2(Transform parent, float angle, float rid, int ftype)
        {
            parent.Rotate(Vector3.forward, angle);
            Vector3 to = parent.right * rid + parent.position;

            int fishId = sceneData.fish_id[fishIndex];
            int fishKind = sceneData.fish_kind[fishIndex];

            fishIndex++;

            Fish tempFish = Fish.GetInstance(fishId, fishKind, to, ftype);

            if (tempFish == null)
                return;


            if (fishKind == (int)FishKind.DianQuan)
            {
                tempFish.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
            }
            parent.localEulerAngles = Vector3.zero;
            tempFish.transform.parent = parent;

            if (tempFish != null)
            {
                FishManager.instance.AddFish(tempFish);
            }

        }


        void Add1(float fishCount, Transform parent, float raido, int fishType)
        {
            for (int i = 0; i < fishCount; i++)
            {
                // 360 * i is computed as an int and then divided by a float. With 50 fish, slot 1
                // sits at -7.2 degrees and slot 25 at -180.
                float angle = 360 * i / (fishCount);
                AddCricle1(parent, -angle, raido, fishType);

            }

        }

        void Add2(float fishCount, Transform parent, float raido, int fishType)
        {
            for (int i = 0; i < fishCount; i++)
            {
                float angle = 360 * i / (fishCount);
                AddCricle2(parent, -angle, raido, fishType);

            }

        }

        public override void Draw(CMD_S_SwitchScene data)
        {
            sceneData = data;

            Add1(50, cricle1, 3.7f, GetFishType(0));
            Add1(40, cricle1, 2.9f, GetFishType(50));
            Add1(30, cricle1, 2.1f, GetFishType(90));

            Fish t = Fish.GetInstance(data.fish_id[120], data.fish_kind[120], cricle1.position, 0);
            t.transform.parent = cricle1;
            t.transform.localEulerAngles = new Vector3(0, 270, 0);
            // The centre fish reads entry 120 directly; this increment moves the cursor past it to
            // 121.
            fishIndex++;
            Add2(50, cricle2, 3.7f, GetFishType(121));
            Add2(40, cricle2, 2.9f, GetFishType(171));
            Add2(30, cricle2, 2.1f, GetFishType(211));

            Fish t1 = Fish.GetInstance(data.fish_id[241], data.fish_kind[241], cricle2.position, 0);
            t1.transform.parent = cricle2;
            t1.transform.localEulerAngles = new Vector3(0, 90, 0);

            FishManager.instance.AddFish(t1);
            FishManager.instance.AddFish(t);

        }

        int GetFishType(int i)
        {
            // At most one entry is skipped: when entry i is DianQuan, the ring uses the kind of
            // entry i + 1.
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
