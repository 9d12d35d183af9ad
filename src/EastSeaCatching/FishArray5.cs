/*
 * Builds a formation of fish on concentric rings around two centre transforms, then releases the
 * groups one after another. Draw fills four lists with rings of 40, 40, 24 and 13 fish per centre,
 * taking ids and kinds in order through the shared fishIndex. It then adds one fish at each centre
 * and starts a timed SwimForward coroutine per list. While waiting, each fish is parented to its
 * centre; SwimForward detaches it and sends it straight along its facing. Finish clears fish
 * through FishManager and destroys the formation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace EastSeaCatching
{
    //鱼阵5
    public class FishArray5 : FishArrayBase
    {

        public Transform cricle1;
        public Transform cricle2;

        private int fishIndex = 0;
        private CMD_S_SwitchScene sceneData;

        /// <summary>
        /// c1 to c4 each hold one ring radius from both centres, and c5 holds the two centre fish.
        /// Each list is emptied once its group is released.
        /// </summary>
        private List<Fish> c1 = new List<Fish>();
        private List<Fish> c2 = new List<Fish>();
        private List<Fish> c3 = new List<Fish>();
        private List<Fish> c4 = new List<Fish>();
        private List<Fish> c5 = new List<Fish>();

        public static FishArray5 GetInstance()
        {
            GameObject obj = ResourcesLoader.instance.Load("FishArray5", FishGameScene.instance.fishList, true) as GameObject;
            FishArray5 instance = obj.GetComponent<FishArray5>();
            return instance;
        }

        // Use this for initialization
        void Start()
        {
            // If the view is flipped, the formation turns 180 degrees about z once at start. The
            // else branch is a no-op.
            if (GameLogicTable.Instance.IsViewTran())
            {
                transform.Rotate(0, 0, 180);
            }
            else
            {
                transform.Rotate(0, 0, 0);
            }
        }

        //添加鱼在一个圆上(圆上的鱼,父级,弧角度,半径,鱼类型  )
        void AddCricle1(List<Fish> from, Transform parent, float angle, float rid, int fishType)
        {
            int fishid = sceneData.fish_id[fishIndex];
            int fishkindid = sceneData.fish_kind[fishIndex];
            fishIndex++;

            // Turning the parent by angle swings its up axis to the slot, and the fish is placed
            // rid units along it. For example, angle -90 with rid 3.5 puts the fish 3.5 units out
            // on the turned axis.
            parent.Rotate(Vector3.forward, angle);
            Vector3 pos = parent.up * rid + parent.position;
            Fish fish = Fish.GetInstance(fishid, fishkindid, pos, fishType);

            if (fish == null)
                return;
            // Resetting the parent's rotation makes the next call measure its angle from zero
            // rather than add to this one.
            parent.localEulerAngles = Vector3.zero;
            if (fishkindid == (int)FishType.FISH_TIAN_YU)
            {
                fish.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
            }
            // Parented to the centre, the fish stays on its ring until SwimForward detaches it.
            // Its local x rotation is the negation of the turn applied to the parent.
            fish.transform.parent = parent;
            fish.transform.localEulerAngles = new Vector3(-angle, 90, 0);
            from.Add(fish);
            FishManager.instance.AddFish(fish);
        }

        //添加鱼(一个list集合，鱼数量,父级物体，半径，类型)
        void Add(List<Fish> from, float fishCount, Transform parent, float raido, int type)
        {
            for (int i = 0; i < fishCount; ++i)
            {
                // fishCount is a float, so the division is not truncated. With 40 fish, i = 0
                // gives 90 and i = 10 gives 180, so slots are 9 degrees apart and are passed
                // negated.
                float angle = 360 * i / fishCount + 90;
                AddCricle1(from, parent, -angle, raido, type);
            }
        }

        //鱼阵5的初始化
        public override void Draw(CMD_S_SwitchScene data)
        {
            sceneData = data;
            // Each ring's kind comes from the first slot of its block. The blocks start at 0, 40,
            // 80, 120, 160, 184, 208 and 221, matching the fish taken before each one, so the
            // eight rings use slots 0 to 233.
            Add(c1, 40, cricle2, 3.5f, GetFishType(0));
            Add(c1, 40, cricle1, 3.5f, GetFishType(40));
            Add(c2, 40, cricle1, 3f, GetFishType(80));
            Add(c2, 40, cricle2, 3f, GetFishType(120));
            Add(c3, 24, cricle2, 2.2f, GetFishType(160));
            Add(c3, 24, cricle1, 2.2f, GetFishType(184));
            Add(c4, 13, cricle1, 1.7f, GetFishType(208));
            Add(c4, 13, cricle2, 1.7f, GetFishType(221));

            {
                // The two centre fish read slots 235 and 234 directly rather than through
                // fishIndex. They sit on their centres at local z -1.
                Fish fish = Fish.GetInstance(data.fish_id[235], data.fish_kind[235], cricle2.position, 0);
                if (fish == null)
                    return;
                fish.transform.parent = cricle2;
                fish.transform.localPosition = new Vector3(fish.transform.localPosition.x, fish.transform.localPosition.y, -1);
                fish.transform.localEulerAngles = new Vector3(270, 90, 0);
                c5.Add(fish);
                FishManager.instance.AddFish(fish);
            }

            {
                Fish fish = Fish.GetInstance(data.fish_id[234], data.fish_kind[234], cricle1.position, 0);
                if (fish == null)
                    return;
                fish.transform.parent = cricle1;
                fish.transform.localPosition = new Vector3(fish.transform.localPosition.x, fish.transform.localPosition.y, -1);
                fish.transform.localEulerAngles = new Vector3(270, 90, 0);
                FishManager.instance.AddFish(fish);
                c5.Add(fish);
            }

            // The largest rings leave first: radius 3.5 after 18 s, then radius 3, 2.2 and 1.7,
            // then the centre fish, each two seconds apart.
            StartCoroutine(SwimForward(c1, 18));
            StartCoroutine(SwimForward(c2, 20));
            StartCoroutine(SwimForward(c3, 22));
            StartCoroutine(SwimForward(c4, 24));
            StartCoroutine(SwimForward(c5, 26));
        }

        //每条鱼向前游动，延迟游动(一个List，延迟时间)
        IEnumerator SwimForward(List<Fish> fishList, float delay)
        {
            yield return new WaitForSeconds(delay);
            foreach (Fish f in fishList)
            {
                if (f != null)
                {
                    // Reparenting to this object's parent detaches the fish from its centre. Only
                    // active fish are then sent forward at speed 10 along FaceDir.
                    f.transform.parent = transform.parent;
                    if (f.gameObject.activeSelf)
                        f.SwimForward(f.transform.position, f.FaceDir(), 10);       //向前游动()
                }
            }
            fishList.Clear();
        }

        //获取鱼类型
        int GetFishType(int i)
        {
            //获取某个位置的鱼类型
            //type30不能编队
            if (sceneData.fish_kind[i] == (int)FishType.FISH_TIAN_YU)
                i++;
            // At most one slot is skipped, so the caller's block start may yield the kind of the
            // slot after it.
            return sceneData.fish_kind[i];
        }

        //结束销毁鱼（鱼阵内所有鱼）和自身
        public override void Finish()
        {
            // Fish are cleared through FishManager before this object is destroyed, and the
            // destroy happens only while it is active.
            FishManager.instance.ClearFish();
            if (gameObject.activeSelf)
                Destroy(gameObject);
        }
    }
}
