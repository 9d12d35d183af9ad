/// <summary>
/// 跑马灯
/// </summary>

using UnityEngine;

namespace BelveNia
{
    public class FishArray1 : FishArrayBase
    {

        public Transform smallFish;
        public Transform[] bigfish;
        int tempIndex = 0;

        /// <summary>
        /// Loads the prefab under the scene's fish list and sets its slide so it crosses the
        /// screen: from x = -11 to 15 when IsViewTran is true, otherwise from 11 to -15.
        /// </summary>
        public static FishArray1 GetInstance()
        {
            var obj = ResourcesLoader.instance.Load("FishArray1", FishGameScene.instance.fishList, true);

            {
                if (GameLogicTable.Instance.IsViewTran())
                {

                    obj.transform.localPosition = new Vector3(-11, 0, 0);
                    obj.transform.GetComponent<TweenPosition>().Form = new Vector3(-11, 0, 0);
                    obj.transform.GetComponent<TweenPosition>().To = new Vector3(15, 0, 0);
                }
                else
                {
                    obj.transform.localPosition = new Vector3(11, 0, 0);
                    obj.transform.GetComponent<TweenPosition>().Form = new Vector3(11, 0, 0);
                    obj.transform.GetComponent<TweenPosition>().To = new Vector3(-15, 0, 0);
                }
                // Turning the tween off and on again runs its enable handling once more, after the
                // new endpoints are set.
                obj.transform.GetComponent<TweenPosition>().enabled = false;
                obj.transform.GetComponent<TweenPosition>().enabled = true;
            }

            var item = obj.GetComponent<FishArray1>();

            return item;
        }

        void Start()
        {
            if (GameLogicTable.Instance.IsViewTran())
            {
                // Rotate(0, 0, 0) changes nothing; only the other view turns the formation 180
                // degrees about z.
                transform.Rotate(0, 0, 0);
            }
            else
            {
                transform.Rotate(0, 0, 180);
            }
        }

        void AddCricle1(Transform parent, float angle, float rid)
        {
            parent.Rotate(Vector3.forward, angle);
            Vector3 to = parent.right * rid + parent.position;

            int fishId = sceneData.fish_id[tempIndex];
            int fishKind = sceneData.fish_kind[tempIndex];
            tempIndex++;
            parent.localEulerAngles = Vector3.zero;

            Fish tempFish = Fish.GetInstance(1000, fishKind, to, fishType);

            if (tempFish == null)
                return;

            tempFish.transform.parent = parent;
            tempFish.transform.localEulerAngles = new Vector3(180, 90, 0);
            tempFish.fishId = fishId;

            FishManager.instance.AddFish(tempFish);

            if (fishKind == (int)FishKind.DianQuan)
            {
                tempFish.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
            }

        }
        void AddYaoQianShu(Transform parent)
        {
            // The index advances before the spawn, so a failed spawn still uses up its data entry
            // and later slots stay aligned with the data.
            int fishId = sceneData.fish_id[tempIndex];
            int fishKind = sceneData.fish_kind[tempIndex];
            tempIndex++;

            // Every small fish uses the StarFish model and id 1000 here; the server id from
            // fish_id is set on fishId below.
            Fish tempFish = Fish.GetInstance(1000, (int)FishKind.StarFish, Vector3.zero, 0, parent);

            if (tempFish == null)
                return;

            tempFish.transform.parent = parent;
            tempFish.transform.localPosition = new Vector3(0, -1.21f, 0);

       
            if (GameLogicTable.Instance.IsViewTran())
            {
                tempFish.transform.localEulerAngles = new Vector3(180, 90, 0);
            }
            else
            {
                tempFish.transform.localEulerAngles = new Vector3(0, 90, 0);
            }

            tempFish.fishId = fishId;

            FishManager.instance.AddFish(tempFish);

        }
        int fishIndex = 0;
        void Add(float fishCount, Transform grandfather)
        {
            // The slots are the children of grandfather named fish_0, fish_1 and so on.
            for (int i = 0; i < fishCount; i++)
            {
                Transform parent = grandfather.Find("fish_" + i);
                AddYaoQianShu(parent);
            }
            // Resyncs tempIndex to the running total. After Add(232, …) both values are 232, so
            // the big fish read entries 232 to 237.
            fishIndex += (int)fishCount;
            tempIndex = fishIndex;
        }

        int fishType;
        CMD_S_SwitchScene sceneData;
        public override void Draw(CMD_S_SwitchScene data)
        {
            sceneData = data;

            // Takes the kind of entry 0, or of entry 1 when entry 0 is DianQuan.
            fishType = data.fish_kind[0];

            if (fishType == (int)(FishKind.DianQuan))
            {
                fishType = data.fish_kind[1];
            }
            Add(232, smallFish);
            // Six big fish, one per bigfish slot, use their real id and kind. The scene data must
            // hold at least 238 entries, and bigfish must hold at least six transforms.
            for (int i = 0; i < 6; i++)
            {
                int fishId = sceneData.fish_id[tempIndex];
                int fishKind = sceneData.fish_kind[tempIndex];
                Fish fish = Fish.GetInstance(data.fish_id[tempIndex], data.fish_kind[tempIndex], bigfish[i].position, 0);
                fish.transform.parent = bigfish[i];
                fish.fishId = fishId;

                if (GameLogicTable.Instance.IsViewTran())
                {
                    fish.transform.localEulerAngles = new Vector3(180, 90, 0);
                }
                else
                {
                    fish.transform.localEulerAngles = new Vector3(0, 90, 0);
                }
                // These are set after parenting so the fish sits exactly on its slot at unit
                // scale.
                fish.transform.localPosition = Vector3.zero;
                fish.transform.localScale = Vector3.one;
                FishManager.instance.AddFish(fish);

                fish.gameObject.SetActive(true);
                tempIndex++;

            }

        }



        public override void Finish()
        {
            FishManager.instance.ClearFish();
            // ClearFish runs in every case; the formation object is destroyed only if it is
            // active.
            if (gameObject.activeSelf)
            {
                Destroy(this.gameObject);
            }
        }

    }
}
