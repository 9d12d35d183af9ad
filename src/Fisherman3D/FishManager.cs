/*
 * Keeps one shared list of live fish and turns server events into fish spawns, kills and lock-on
 * targets. Init subscribes the handlers to the event center. Trace and scene-switch events build
 * FishTrace records and spawn fish through Fish.GetInstance. Catch events find a fish by id and
 * run KillFish for scoring, effects and sound. fishList is the state every handler shares: spawns
 * append to it, and lookups and lock checks scan it in order. ClearData empties it and
 * unsubscribes, so Init must run again before events are handled.
 */
using UnityEngine;
using System.Collections.Generic;
using Tools;

namespace Fisherman3D
{
    public class FishManager
    {
        /// <summary>
        /// Created on first read of instance; nothing here replaces it, so ClearData resets its
        /// contents rather than the object.
        /// </summary>
        private static FishManager _instance;

        public static FishManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FishManager();
                }
                return _instance;
            }
        }


        /// <summary>
        /// Lock mode switch; CheckLockFish returns false at once while this is false.
        /// </summary>
        public bool lockedFish = false;
        public List<Fish> fishList = new List<Fish>();

        /// <summary>
        /// Set when CheckLockFish picks a target, and cleared by KillFish and ClearData.
        /// </summary>
        public bool selectFish;
        /// <summary>
        /// Rebuilt by GetLineFish for every trace batch as the line fish's kinds, each followed by
        /// a comma, for example "3,3,5,".
        /// </summary>
        string fishID = string.Empty;

        /// <summary>
        /// Per-kind count of fish killed by the local player, indexed by fish kind, so it covers
        /// kinds 0 to 20, the same range FishData accepts.
        /// </summary>
        public int[] killedFishList = new int[21];

        /// <summary>
        /// Must run before fish events can reach this object; ClearData undoes it.
        /// </summary>
        public void Init()
        {
            AddListener();
        }

        void AddListener()
        {
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.CatchFish, KillFishReq);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.FishTrace, AddFishReq);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.FishGroupTrace, FishGroupTrace);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.SweepFish, SweepFishReq);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.UnLockFish, BeginFishMove);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.FishArry, ShowArray);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.FishArryEnd, FinishArray);
        }

        /// <summary>
        /// Mirrors AddListener handler for handler, so ClearData leaves none of these subscriptions
        /// behind.
        /// </summary>
        void RemoveListener()
        {
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.CatchFish, KillFishReq);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.FishTrace, AddFishReq);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.FishGroupTrace, FishGroupTrace);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.SweepFish, SweepFishReq);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.UnLockFish, BeginFishMove);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.FishArry, ShowArray);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.FishArryEnd, FinishArray);
        }

        /// <summary>
        /// Handler for the unlock event; it is the counterpart of StopFishMove, which a kind 18
        /// kill triggers.
        /// </summary>
        void BeginFishMove(EventHandleModel.IEvent e)
        {
            foreach (Fish fish in fishList)
            {
                fish.BeginMove();
            }
        }

        void SweepFishReq(EventHandleModel.IEvent eve)
        {
            Debug.LogError("申请炸鱼");
            CMD_S_CatchSweepFishEvent catchFish = eve as CMD_S_CatchSweepFishEvent;
        }

        void FishGroupTrace(EventHandleModel.IEvent eve)
        {
            Debug.LogError("32号鱼轨迹处理");
            CMD_S_GroupFishTraceEvent e = eve as CMD_S_GroupFishTraceEvent;
        }

        void AddFishReq(EventHandleModel.IEvent eve)
        {
            // If the event is of another type, the as cast yields null and reading e.data throws.
            FishTraceEvent e = eve as FishTraceEvent;
            CreateFishByGroup(e.data);
        }

        /// <summary>
        /// Spawns one trace batch in two passes: first the entries flagged as line fish, then the
        /// rest. GetLineFish takes the line fish out of data and leaves placeholders with fish_id
        /// -1 in their slots. That is why the second loop skips that id, and no trace is spawned
        /// twice.
        /// </summary>
        void CreateFishByGroup(List<FishTrace> data)
        {
            List<FishTrace> LineFish = GetLineFish(ref data);
            // Fewer than three line fish are not placed in rows at all; they are spawned as
            // ordinary fish instead.
            if (LineFish.Count >= 3)
            {
                // The three counts split the line fish into rows, and each row takes the next
                // slice of LineFish, with i as row number and j as position in the row. With 6
                // fish the counts are 1,3,2: fish 0 goes to row 0, fish 1 to 3 to row 1, and fish
                // 4 and 5 to row 2.
                List<int> counts = GetFishCount(LineFish.Count);
                int index = 0;
                for (int i = 0; i < counts.Count; i++)
                {
                    for (int j = 0; j < counts[i]; j++)
                    {
                        AddNewFish(LineFish[index + j], i, j);
                    }
                    index += counts[i];
                }
            }
            else
            {
                for (int i = 0; i < LineFish.Count; i++)
                {
                    AddFish(LineFish[i]);
                }
            }

            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].fish_id != -1)
                {
                    AddFish(data[i]);
                }
            }
        }

        /// <summary>
        /// Collects every entry whose fishArray is 1, in list order, and overwrites its slot in
        /// data with the placeholder f. The caller's list keeps its length but no longer holds
        /// those traces. fishID is reset first, so it describes only this batch.
        /// </summary>
        List<FishTrace> GetLineFish(ref List<FishTrace> data)
        {
            FishTrace f = new FishTrace();
            f.fish_id = -1;
            List<FishTrace> LineFish = new List<FishTrace>();
            fishID = string.Empty;
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].fishArray == 1)
                {
                    LineFish.Add(data[i]);
                    fishID += data[i].fish_kind + ",";
                    data[i] = f;
                }
            }
            return LineFish;
        }

        void AddNewFish(FishTrace fishTrace, int lineNo, int lineIndex)
        {
            Fish fish = Fish.GetInstance(fishTrace, lineNo, lineIndex);
            fishList.Add(fish);
        }

        /// <summary>
        /// Returns three row sizes that always sum to count. 4 gives 1,2,1. 5 to 7 give 1, 3 and
        /// the remainder, so 7 gives 1,3,3. Any other count gives 2, half the count rounded down,
        /// and the remainder, so 8 gives 2,4,2 and 3 gives 2,1,0; a row of 0 spawns nothing.
        /// </summary>
        List<int> GetFishCount(int count)
        {
            List<int> counts = new List<int>();
            switch (count)
            {
                case 4:
                    counts.Clear();
                    counts.Add(1);
                    counts.Add(2);
                    counts.Add(1);
                    break;
                case 5:
                case 6:
                case 7:
                    counts.Clear();
                    counts.Add(1);
                    counts.Add(3);
                    counts.Add(count - 1 - 3);
                    break;
                default:
                    counts.Clear();
                    counts.Add(2);
                    counts.Add(count / 2);
                    counts.Add(count - counts[0] - counts[1]);
                    break;
            }
            return counts;
        }

        /// <summary>
        /// Handler for a scene switch: existing fish are sped up first, then the new scene's fish
        /// are spawned from the parallel fish_kind and fish_id arrays.
        /// </summary>
        public void ShowArray(EventHandleModel.IEvent eve)
        {
            CMD_S_SwitchSceneEvent arry = eve as CMD_S_SwitchSceneEvent;
            SetFastFish();
            int n = arry.data.fish_count;
            // Scene kind 0 walks the arrays as four quarters in step, spawning one fish from each
            // quarter per pass. With fish_count 40, the first pass uses indices 0, 10, 20 and 30.
            if (arry.data.scene_kind == 0)
            {
                for (int i = 0; i < n / 4; i++)
                {
                    CreateFishArray(arry.data, i);
                    CreateFishArray(arry.data, i + n / 4);
                    CreateFishArray(arry.data, i + n / 2);
                    CreateFishArray(arry.data, i + 3 * n / 4);
                }
            }
            else
            {
                // Other scene kinds spawn every fish in index order without setting TraceID.
                for (int i = 0; i < arry.data.fish_count; i++)
                {
                    FishTrace fish = new FishTrace();
                    fish.fish_kind = arry.data.fish_kind[i];
                    fish.fish_id = arry.data.fish_id[i];
                    fish.fishArray = (byte)(arry.data.scene_kind + 1);
                    AddFish(fish);
                }
            }
        }

        //星圆阵的创建
        void CreateFishArray(CMD_S_SwitchScene data, int index)
        {
            FishTrace fish = new FishTrace();
            fish.fish_kind = data.fish_kind[index];
            fish.fish_id = data.fish_id[index];
            fish.fishArray = (byte)(data.scene_kind + 1);
            // TraceID is the index's quarter plus 50. With fish_count 40, index 25 gives 25*4/40 =
            // 2 by integer division, so TraceID is 52.
            fish.TraceID = (byte)(index * 4 / data.fish_count + 50);
            AddFish(fish);
        }

        /// <summary>
        /// Resets static queue state held on Fish: the dictionary is emptied and the queue counter
        /// goes back to 0.
        /// </summary>
        void FinishArray(EventHandleModel.IEvent i)
        {
            Debug.LogError("FinishArray");
            Fish.fishArrayQueDic.Clear();
            Fish.fishQueNumber = 0;
        }

        /// <summary>
        /// Calls AddSpeed on each non-null fish already in the list; ShowArray does this before it
        /// spawns a new scene.
        /// </summary>
        public void SetFastFish()
        {
            for (int i = 0; i < fishList.Count; i++)
            {
                if (fishList[i] != null)
                {
                    fishList[i].AddSpeed();
                }
            }
        }

        /// <summary>
        /// Handler for a catch: finds the fish by id and passes KillFish the seat, the score won
        /// and the seat's new total. If no fish has that id, GetFishById returns null and KillFish
        /// does nothing.
        /// </summary>
        void KillFishReq(EventHandleModel.IEvent e)
        {
            CMD_S_CatchFishEvent catchFish = e as CMD_S_CatchFishEvent;

            if (catchFish.data.fish_kind >= 16)
            {
                Debug.LogError(catchFish.data.fish_kind);
            }

            Fish fish = GetFishById(catchFish.data.fish_id);

            KillFish(fish, catchFish.data.chair_id, catchFish.data.fish_score, catchFish.data.i64UserFishScore_);

        }

        /// <summary>
        /// Kinds 14 to 20; a kill of any of these adds a camera shake, a prize display and the
        /// prize sound.
        /// </summary>
        int[] shakes = new int[] { 14, 15, 16, 17, 18, 19, 20 };
        bool SpecialFish(int id)
        {
            for (int i = 0; i < shakes.Length; i++)
            {
                if (id == shakes[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies one kill: records scores, spawns gold and score pop-ups at the fish's UI
        /// position and runs the per-kind extras. fish.KillFish comes after every step that reads
        /// the fish's fields. lastScore replaces the seat's stored score rather than adding to it,
        /// so a caller that omits it sets that seat's score to 0.
        /// </summary>
        public void KillFish(Fish fish, int seat, long getScore, long lastScore = 0)
        {
            if (fish == null) return;

            Vector3 end = fish.uiPostion;

            HNSingleton<GameConfig>.Instance.fish_score[seat] = lastScore;

            HNSingleton<GameConfig>.Instance.killFishMessage[seat]++;

            GunPlatform plat = UIBase.instance.platforms[seat];

            //金币的移动缓动动画放到GunPlatform里面
            Gold.GetInstance(plat, end, seat, lastScore, getScore);
            Score.GetInstance(end, getScore);
            plat.ShowTip(getScore);
            // Only the local player's kills count toward killedFishList and totalCount; fish.kind
            // must be 0 to 20 to fit the array.
            if (seat == GameLogicTable.Instance.myInfo.LogicSeat)
            {
                killedFishList[fish.kind] += 1;
                HNSingleton<GameConfig>.Instance.totalCount += getScore;
            }
            if (SpecialFish(fish.kind))
            {
                CameraShake.Shake(10, Vector3.one, Vector3.zero, 0.1f, 50, 0, 0, false);
                plat.SetPrize(getScore + string.Empty, fish.transform);
                AudioClip prize = ResourcesLoader.instance.LoadAudio("Music/Prize");
                HNBehaviourSingleton<HNAudioManager>.Instance.Play(prize, false, 0);
            }
            //根据得分确定金额多少，死亡效果，播放死亡音效，相机震动
            //死亡特效
            if (fish.effectId != 0)
            {
                // An effectId of 0 means no death effect is spawned.
                Effect.GetInstance(fish.effectId, UIBase.instance.effectList, fish.uiPostion);
            }

            //死亡音效
            if (fish.soundId != 0)
            {
                // A soundId of 0 means no death sound; otherwise the clip path is built from the
                // id, so soundId 3 loads Music/DeadSound_3.
                AudioClip clip = ResourcesLoader.instance.LoadAudio("Music/DeadSound_" + fish.soundId);
                HNBehaviourSingleton<HNAudioManager>.Instance.Play(clip, false, 0);
            }
            //5炮炸弹
            if (fish.kind == 18)
            {
                // A kind 18 kill freezes every fish in the list until the unlock event runs
                // BeginFishMove.
                StopFishMove();
            }

            selectFish = false;

            fish.KillFish();
        }

        /// <summary>
        /// Ignores its argument and only turns the lock state off in the UI.
        /// </summary>
        public void SetLockFish(Fish f)
        {
            UIBase.instance.SetLockFish(false);
        }

        /// <summary>
        /// Picks a lock target at a hit point: the first fish in list order whose x,y position lies
        /// within 1 unit of the hit, ignoring z, and whose canLock is true. Fish that cannot be
        /// locked are skipped, so a lockable fish later in the list can still win. Returns true
        /// once a target is set, and false if lock mode is off or no fish qualifies.
        /// </summary>
        public bool CheckLockFish(Vector3 hitPoint, GunPlatform plat)
        {
            if (!lockedFish) return false;

            Vector2 v2 = new Vector2(hitPoint.x, hitPoint.y);
            for (int i = 0; i < fishList.Count; i++)
            {
                Vector3 position = fishList[i].transform.position;
                if (Vector2.Distance(new Vector2(position.x, position.y), v2) < 1.0f)
                {
                    Fish fish = FishManager.instance.fishList[i];
                    if (fish != null)
                    {
                        if (!fish.canLock)
                        {
                            continue;
                        }
                        GameManager.instance.lockFish = fish;
                        // The marker sits at the fish's UI position but takes the bullet depth on
                        // z.
                        Vector3 lockPos = new Vector3(fish.uiPostion.x, fish.uiPostion.y, Bullect.depth);
                        LockFish.GetInstance(lockPos, fish, plat.seat);
                        UIBase.instance.CloseLockTips();
                        selectFish = true;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Linear scan that returns the first fish with that id, or null when none matches.
        /// </summary>
        public Fish GetFishById(int id)
        {
            for (int i = 0; i < fishList.Count; i++)
            {
                if (fishList[i].fishId == id)
                {
                    return fishList[i];
                }
            }
            return null;
        }

        public void RemoveFish(Fish fish)
        {
            fishList.Remove(fish);
        }

        public void AddFish(FishTrace trace)
        {
            Fish fish = Fish.GetInstance(trace);
            fishList.Add(fish);
        }

        /// <summary>
        /// Zeroes the per-kind kill counts, the same reset that ClearData performs.
        /// </summary>
        void OnDisable()
        {
            for (int i = 0; i < killedFishList.Length; i++)
            {
                killedFishList[i] = 0;
            }
        }

        void StopFishMove()
        {
            //禁止鱼移动        
            foreach (var item in fishList)
            {
                item.StopMove();
            }
        }

        /// <summary>
        /// Resets everything this manager holds for a session: the fish list, the subscriptions,
        /// the selection, the kill counts and the shared totalCount. Init must be called again
        /// before fish events reach this manager.
        /// </summary>
        public void ClearData()
        {
            fishList.Clear();
            RemoveListener();
            selectFish = false;

            for (int i = 0; i < killedFishList.Length; i++)
            {
                killedFishList[i] = 0;
            }

            HNSingleton<GameConfig>.Instance.totalCount = 0;
        }
    }
}
