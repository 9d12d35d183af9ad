/*
 * Keeps the client's list of fish and turns server events into spawns, deaths, sweeps and pauses;
 * it also runs each bullet's hit test and the fish-locking logic. Init subscribes six handlers on
 * the EventCenter and ClearData removes them, so Init must run again after ClearData. Spawns enter
 * fishList through AddFish. Kills go through KillFish, which marks the fish dead, updates per-seat
 * scores and starts coins and sounds, and RemoveFish takes fish out. When the local seat catches a
 * sweep bomb, its client gathers on-screen fish into a sweep request, and the reply kills them.
 * FishGroupTrace spawns its group of fish at fishGroupPoint, the spot saved at the bomb.
 */
using UnityEngine;
using System.Collections.Generic;
using Tools;

namespace BelveNia
{
    public class FishManager
    {
        /// <summary>
        /// Created lazily on first access to instance.
        /// </summary>
        private static FishManager _instance;


        public static int[] fishSpeedConfig = new int[32];

        public static FishManager instance
        {
            get
            {
                if (_instance == null)
                    _instance = new FishManager();
                return _instance;
            }
        }


       
        /// <summary>
        /// World position of the last bomb fish handled by SweepFishReq, with z forced to 0.
        /// FishGroupTrace spawns its ring of fish here.
        /// </summary>
        private Vector3 fishGroupPoint;
        private int fish32Id = 0;

        /// <summary>
        /// Registers handlers for the catch, spawn, group spawn, sweep request, sweep result and
        /// unlock events. RemoveListener removes each of them.
        /// </summary>
        private void AddListener()
        {
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.CatchFish,
            KillFishReq, false);

            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.FishTrace,
                AddFish, false);

            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.FishGroupTrace, 
                FishGroupTrace, false);

            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.SweepFish, 
                SweepFishReq, false);

            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.SweepFishRes, 
                SweepFishRes, false);

            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.UnLockFish,
                BeginFishMove, false);
            
        }

        private void RemoveListener()
        {
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.CatchFish, 
                KillFishReq);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.FishTrace, 
                AddFish);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.FishGroupTrace, 
                FishGroupTrace);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.SweepFish, 
                SweepFishReq);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.SweepFishRes, 
                SweepFishRes);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.UnLockFish, 
                BeginFishMove);

        }

        /// <summary>
        /// Every fish known to the client, which can include fish already marked dead. Hit tests,
        /// sweeps and locking all scan it in insertion order.
        /// </summary>
        private List<Fish> fishList = new List<Fish>();

        /// <summary>
        /// Null spawns are skipped, so a failed Fish.GetInstance leaves the list unchanged.
        /// </summary>
        public void AddFish(Fish f)
        {
            if (f != null)
            {
                fishList.Add(f);
            }
        }

        /// <summary>
        /// True only when some non-null, living fish lies within the screen. InputManager uses this
        /// to block shooting while no fish is visible.
        /// </summary>
        public bool HasFish()
        {
            if (fishList == null || fishList.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < fishList.Count; i++)
            {
                Fish f = fishList[i];   
                if (f != null && !f.isDead)
                {
                    if (checkFishInScreen(f.transform))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Calls AddSpeed on every fish; releasing F1 in InputManager triggers it.
        /// </summary>
        public void SetFastFish()
        {
            foreach (Fish f in fishList)
            {
                f.AddSpeed();
            }
        }


        /// <summary>
        /// 玩家自己鱼击杀掉
        /// </summary>
        public int[] killedFishList = new int[32];

        /// <summary>
        /// Only subscribes the event handlers, so it has to run before any of these events arrive.
        /// </summary>
        public void Init()
        {
            AddListener();
        }

        





        /// <summary>
        /// Handles the server's notice that a sweep bomb was caught. Every client kills the bomb
        /// fish for display, but only the catching player's client then collects targets and sends
        /// the sweep request.
        /// </summary>
        private void SweepFishReq(EventHandleModel.IEvent eve)
        {
            CMD_S_CatchSweepFishEvent eveArg = eve as CMD_S_CatchSweepFishEvent;

            foreach (var fish in fishList)
            {
                if (fish.fishId == eveArg.data.fish_id)
                {
                    UnityEngine.Debug.LogError("申请炸鱼:" + fish.kind);
                    ShootPlatform plat = FishGameUI.instance.platforms[GameLogicTable.Instance.IsViewTran() ? GameLogicTable.Instance.LogicToViewSeatNoForFish(eveArg.data.chair_id) : eveArg.data.chair_id];
                    long playerScore = -1;
                    // Balance shown on the seat's money label. TryParse overwrites the -1 with 0
                    // when the text is not a number.
                    long.TryParse(plat.moneyLabel.text.ToString(), out playerScore);
                    // Saved for FishGroupTrace, which spawns the fish released by the bomb around
                    // this point.
                    fishGroupPoint = fish.transform.position;
                    fishGroupPoint.z = 0;
                    KillFish(fish, eveArg.data.chair_id, eveArg.data.i64FishSocre, playerScore);
                   
                    if (eveArg.data.chair_id != GameLogicTable.Instance.myInfo.LogicSeat)
                    {
                        UnityEngine.Debug.LogError("不是自己不处理");
                        return;
                    }
                    // The eight-toad and tian-yu bombs sweep fish of their ex_kind, and other
                    // bombs sweep fish of their own kind.
                    int kind = fish.kind;
                    if (fish.kind == (int)FishType.FISH_EIGHT_TOAD)
                    {
                        kind = fish.ex_kind;
                    }
                    else if (fish.kind == (int)FishType.FISH_TIAN_YU)
                    {
                        kind = fish.ex_kind;
                    }
                    
                    SweepFish(fish.fishId, kind);
                    // Stops at the first fish with the matching id.
                    break;
                }
            }

        }

        /// <summary>
        /// Screen-space bounds test with inclusive edges, so a point exactly at x = 0 or x =
        /// Screen.width still counts as on screen.
        /// </summary>
        private bool checkFishInScreen(Transform transform)
        {
            Vector3 p = FishGameUI.instance.sceneCamera.WorldToScreenPoint(transform.position);

            if (p.x<0)
            {
                return false;
            }
            if (p.x > Screen.width)
            {
                return false;
            }

            if (p.y <0)
            {
                return false;
            }
            if (p.y > Screen.height)
            {
                return false;
            }
            return true;


        }

        /// <summary>
        /// Builds the request from on-screen fish only. With kind 5, three visible kind-5 fish and
        /// one off-screen, catch_fish_count is 3. With the default kind of -1, every visible fish
        /// is included.
        /// </summary>
        private void SweepFish(int fishId,int kind=-1)
        {
            List<int> catch_ids = new List<int>();

            foreach (Fish f in fishList)
            {
                if (f==null)
                {
                    continue;
                }

                if (!checkFishInScreen(f.transform))
                {
                    continue;
                }

                if (kind==f.kind)
                {
                    catch_ids.Add(f.fishId);
                }
                else if (kind == -1)//直接爆炸不管什么鱼 直接XX杀死XXX
                {
                    catch_ids.Add(f.fishId);

                }
            }
            UnityEngine.Debug.LogError("炸出:"+catch_ids.Count+"条鱼");
            CMD_C_CatchSweepFish sweep = new CMD_C_CatchSweepFish();
            sweep.catch_fish_id = catch_ids.ToArray();
            sweep.catch_fish_count = catch_ids.Count;
            sweep.chair_id = GameLogicTable.Instance.myInfo.LogicSeat;
            sweep.fish_id = fishId;
            // The server answers with SweepFishRes, which carries out the actual kills.
            GameLogicTable.Instance.SweepFishReq(sweep);
        }

        /// <summary>
        /// Shakes the camera, then kills the bomb fish with the summed score and each caught fish
        /// with its own score, all with the same final balance for the seat. Ids not found locally
        /// give null, which KillFish ignores.
        /// </summary>
        private void SweepFishRes(EventHandleModel.IEvent eve)
        {
            
            UnityEngine.Debug.LogError("炸鱼结果处理");
            CameraShake.Shake(5, Vector3.one, Vector3.zero, 0.1f, 50, 0, 0.0f);
            CMD_S_CatchSweepFishResultEvent resp = eve as CMD_S_CatchSweepFishResultEvent;
   
            int fish_id = resp.data.fish_id;
           
            int chairId = resp.data.chair_id;
            long fish_score_sum = resp.data.fish_score_Sum;
            long lastScore = resp.data.i64UserFishScore_;
            
            Fish fish = GetFishById(fish_id);
            KillFish(fish, chairId, fish_score_sum,lastScore);



            // fish_score and catch_fish_id are read side by side up to catch_fish_count.
            for (int i = 0; i < resp.data.catch_fish_count; i++)
            {
                int fish_score = resp.data.fish_score[i];
                int catch_fish_id = resp.data.catch_fish_id[i];
                Fish _fish = GetFishById(catch_fish_id);
                KillFish(_fish, chairId, fish_score, lastScore);
            }

        }

        /// <summary>
        /// Spawns the fish released by a bomb in an even ring around fishGroupPoint. It turns a
        /// helper GameObject and uses its up axis as each fish's heading.
        /// </summary>
        private void FishGroupTrace(EventHandleModel.IEvent eve)
        {
            
            UnityEngine.Debug.LogError("32号鱼轨迹处理");
            CMD_S_GroupFishTraceEvent resp = eve as CMD_S_GroupFishTraceEvent;

            // The guide object is created once and reused. Its rotation is reset each time, so the
            // ring always starts from the same angle.
            if (guide == null)
            {
                guide = new GameObject("guide");
            }
            guide.transform.position = fishGroupPoint;
            guide.transform.localEulerAngles = Vector3.zero;
            float fishCount = resp.data.fish_count;
            // fish_count is held as a float, so this is not integer division. For 8 fish the step
            // is 45 degrees, and the fish head at 45, 90 and so on up to 360 degrees.
            float _space = 360 / fishCount;

            UnityEngine.Debug.LogError("爆出" + fishCount + "条鱼");

            for (int i = 0; i < resp.data.fish_count; i++)
            {
                guide.transform.Rotate(Vector3.forward, _space);
                int id = resp.data.fish_id[i];
                int kind = resp.data.fish_kind[i];
                Fish f = Fish.GetInstance(id, kind, fishGroupPoint, guide.transform.up, 8, null);
                AddFish(f);
            }
        }

        /// <summary>
        /// Spawns each traced fish except kinds above 26, of which only FISH_TIAN_YU is let
        /// through.
        /// </summary>
        private void AddFish(EventHandleModel.IEvent eve)
        {
            FishTraceEvent e = eve as FishTraceEvent;
            for (int i = 0; i < e.data.Count; i++)
            {
   
                  if (e.data[i].fish_kind > 26)
                {
                    if (e.data[i].fish_kind != (int)FishType.FISH_TIAN_YU)
                    {
                        continue;
                    }
                    
                }

                AddFishByServerPoint(e.data[i]);
            }
        }

        public void ShowXY(string str, FPoint pos)
        {

        }

        /// <summary>
        /// 玩家视图转换
        /// 对于玩家来说自己永远是处于下方的
        /// 所以别人的鱼的坐标都要跟着变化
        /// </summary>
        public FPoint ViewSeatTranFishPos(FPoint p)
        {
            // Mirrors the point through the centre of a 1400 by 900 server area, which is a half
            // turn, so (100, 200) becomes (1300, 700).
            FPoint result = new FPoint();
            result.x = 1400f - p.x;
            result.y = 900f - p.y;
            return result;
        }

        /// <summary>
        /// Builds a fish from the first three points of init_pos, so a trace needs at least three.
        /// Each point is mirrored when the view is transformed, converted by Util.TransPos and
        /// placed at the z of the scene's fish container.
        /// </summary>
        private void AddFishByServerPoint(FishTrace tr)
        {
            FPoint[] ps = tr.init_pos;
            float z = FishGameScene.instance.fishList.position.z;

            FPoint _tempt = new FPoint();
            FPoint p = ps[0];
            

            if (GameLogicTable.Instance.IsViewTran())
            {
                _tempt = ViewSeatTranFishPos(p);
            }
            else
            {
                _tempt = p;
            }
            Vector3 pos1 = Util.instance.TransPos(new Vector2(_tempt.x, _tempt.y));
            pos1.z = z;

            p = ps[1];
            if (GameLogicTable.Instance.IsViewTran())
            {
                _tempt = ViewSeatTranFishPos(p);
            }
            else
            {
                _tempt = p;
            }

            Vector3 pos2 = Util.instance.TransPos(new Vector2(_tempt.x, _tempt.y));
            pos2.z = z;

            p = ps[2];
            if (GameLogicTable.Instance.IsViewTran())
            {
                _tempt = ViewSeatTranFishPos(p);
            }
            else
            {
                _tempt = p;
            }

            Vector3 pos3 = Util.instance.TransPos(new Vector2(_tempt.x, _tempt.y));
            pos3.z = z;



            Fish f = Fish.GetInstance(tr, pos1, pos2, pos3);
            AddFish(f);
        }

        private GameObject guide; 

        /// <summary>
        /// Kinds 16 through 31, matched by CheckShake.
        /// </summary>
        private int[] shakes = new int[] {16,17,18,19,20,21,22,23,24,25,26,27,28,29,30,31 };

        /// <summary>
        /// 鱼的状态改为已经死亡
        /// 然后死亡动画
        /// 开始飘动字体
        /// </summary>
        private void KillFishReq(EventHandleModel.IEvent e)
        {
            // Kinds from FISH_YU upward are logged.
            CMD_S_CatchFishEvent eveArg = e as CMD_S_CatchFishEvent;
            if (eveArg.data.fish_kind >= (int)FishType.FISH_YU)
            {
                UnityEngine.Debug.LogError(eveArg.data.fish_kind);
            }
            Fish fish = GetFishById(eveArg.data.fish_id);
            // A bullet_ion of 1 gives the catching seat's cannon its super power, even when the
            // fish id is no longer known locally.
            if (eveArg.data.bullet_ion==1)
            {
                int viewSeat = -1;
                if (GameLogicTable.Instance.IsViewTran())
                {
                    viewSeat = GameLogicTable.Instance.LogicToViewSeatNoForFish(eveArg.data.chair_id);
                }
                else
                {
                    viewSeat = eveArg.data.chair_id;
                }
                ShootPlatform plat = FishGameUI.instance.platforms[viewSeat];
                if (plat!=null&&plat.connon!=null)
                {
                    plat.connon.SetSuperPower();
                }
            }
            KillFish(fish,eveArg.data.chair_id, eveArg.data.fish_score,eveArg.data.i64UserFishScore_);
        }



        /// <summary>
        /// Pauses every fish. KillFish calls it for sweep bombs and aircraft, and BeginFishMove
        /// undoes it when the UnLockFish event arrives.
        /// </summary>
        private void StopFishMove()
        {
            foreach (Fish f in fishList)//全部暂停移动
            {
                if (f!=null)
                {
                    f.StopMove();
                }
            }


        }

        private void BeginFishMove(EventHandleModel.IEvent e)
        {
            foreach (Fish f in fishList)
            {
                if (f!=null)
                {
                    f.BeginMove();
                }
            }
        }


        /// <summary>
        /// 先执行死亡动画然后再显示变为黄金
        /// </summary>
        private void KillFish(Fish fish, int seat, long getScore,long lastScore)
        {
            // Unknown fish ids reach here as null and are ignored.
            if (fish == null)
            {
                return;
            }
            
            // Kinds above FISH_YAO_YU also play the bingo sound.
            if (fish.kind > (int)FishType.FISH_YAO_YU)
            {
                AudioClip ac = ResourcesLoader.instance.LoadAudioClip("bingo");

                Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(ac);
            }
            // Marked dead before anything else, so hit tests and HasFish stop treating the fish as
            // live.
            fish.isDead = true;
            // Only the local player's kills feed killedFishList and GameConfig.totalCount.
            // killedFishList is indexed by kind, so kinds must be below 32.
            if (seat == GameLogicTable.Instance.myInfo.LogicSeat)
            {
                killedFishList[fish.kind]++;
                GameConfig.Instance.totalCount += getScore;
            }

            // Kinds 10 to 17 play a death clip chosen at random. Random.Range(1, 3) returns 1 or
            // 2, so kind 12 plays fish12_1 or fish12_2.
            if (ChekcSounds(fish.kind))
            {
                AudioClip deadAC = ResourcesLoader.instance.LoadAudioClip("fish" + fish.kind + "_" + UnityEngine.Random.Range(1, 3));
                Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(deadAC, false, 0.8f);
            }

            // Balances and kill counters are kept by logical seat, while the platform below is
            // looked up by view seat.
            Tools.HNSingleton<GameConfig>.Instance.fish_score[seat] = lastScore;
           
            Tools.HNSingleton<GameConfig>.Instance.killFishMessage[seat]++;
         
            //显示玩家游戏币
            int viewSeat = -1;
            if (GameLogicTable.Instance.IsViewTran())
            {
                viewSeat = GameLogicTable.Instance.LogicToViewSeatNoForFish(seat);
            }
            else
            {
                viewSeat = seat;
            }
            ShootPlatform platform = FishGameUI.instance.platforms[viewSeat];
            platform.ShowTip(getScore);
            // The coin animation starts at the fish's position. The flags say whether the fish has
            // an effect and whether it is a gold bomb.
            FishGameUI.instance.initCoins(1, platform, fish.transform.position, getScore, getScore, viewSeat,lastScore,fish.effectId>0,fish.kind==(int)FishType.FISH_GOLD_BoMB);
            if (fish.effectId != 0)
            {
                Effect.GetInstance(fish.effectId, fish.transform.parent, fish.transform.position);
            }
            // Sweep bombs and aircraft freeze all fish until the UnLockFish event starts them
            // again.
            if (fish.kind == (int)FishType.FISH_SWEEP_BOMB || fish.kind == (int)FishType.FISH_AIRCRAFT)
            {
                StopFishMove();
            }
            // The fish's own death handling runs last, after scores, coins and effects are set up.
            fish.KillFish();
        }





        /// <summary>
        /// Linear membership test against shakes.
        /// </summary>
        private bool CheckShake(int id)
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
        /// 自动锁住鱼
        /// 先排序 让大的放在前面 从第一个开始寻找 如果不在屏幕内继续寻找
        /// </summary>
        public Fish AutoLockFish()
        {
            // Sorts a copy of the list by kind, highest first, by swapping pairs, so fishList
            // keeps its order; kinds [3, 20, 7] become [20, 7, 3].
            Fish[] fs = this.fishList.ToArray();
            for (int i = 0; i < fs.Length; i++)
            {
                for (int j = i + 1; j < fs.Length; j++)
                {
                    if (fs[i].kind < fs[j].kind)
                    {

                        Fish temp = fs[i];
                        fs[i] = fs[j];
                        fs[j] = temp;

                    }
                }
            }


            // Returns the first fish strictly inside the screen. With [20, 7, 3] and the kind-20
            // fish off screen, the kind-7 fish is chosen. Returns null when none is visible.
            for (int i = 0; i < fs.Length; i++)
            {
                Vector3 screenPoint = FishGameUI.instance.sceneCamera.WorldToScreenPoint(fs[i].transform.position);

                if (screenPoint.x > 0 && screenPoint.x < Screen.width && screenPoint.y > 0 && screenPoint.y < Screen.height)
                {
                    return fs[i];

                }

            }


            return null;
        }


        /// <summary>
        /// Linear search that returns the first fish with the id, or null.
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


        /// <summary>
        /// 检测是否锁住鱼
        /// 如果点击到鱼就锁定鱼
        /// </summary>
        public bool CheckLockFish(Vector3 hitPoint, ShootPlatform plat)
        {


            // Click locking works only while lockedFish is set.
            if (!lockedFish)
            {
                return false;
            }
            Vector2 p = new Vector2(hitPoint.x, hitPoint.y);
            for (int i = 0; i < fishList.Count; i++)
            {
                Vector2 fp = new Vector2(fishList[i].transform.position.x, fishList[i].transform.position.y);
                // The first fish whose x-y position is within one world unit of the click is
                // locked on the local player's cannon, and the platform is told its kind and
                // ex_kind.
                if (Vector2.Distance(fp, p) < 1)
                {
                    Fish f = FishManager.instance.fishList[i];
                    FishGameManager.instance.myConnon.lockFish = f;
                    plat.SetLockedFish(f.kind,f.ex_kind);
                    return true;

                }
            }

            return false;
        }


        /// <summary>
        /// Kinds with their own death sounds, matched by ChekcSounds.
        /// </summary>
        private int[] soundsId = new int[] { 10, 11, 12, 13, 14, 15, 16, 17 };

        private bool ChekcSounds(int id)
        {
            for (int i = 0; i < soundsId.Length; i++)
            {
                if (id == soundsId[i])
                {
                    return true;
                }
            }
            return false;
        }




        /// <summary>
        /// Gate for click locking in CheckLockFish.
        /// </summary>
        public bool lockedFish;


        /// <summary>
        /// First clears the local cannon's lock if it points at this fish, so bullets stop homing
        /// on a removed fish.
        /// </summary>
        public void RemoveFish(Fish f)
        {
            if (FishGameManager.instance.myConnon.lockFish == f)
            {
                SetLockFish(null);
            }
            fishList.Remove(f);
        }
        /// <summary>
        /// Destroys every fish object and empties the list. The event listeners stay registered.
        /// </summary>
        public void ClearFish()
        {
            foreach (Fish f in fishList)
            {
                f.DestroySelf();

            }
            fishList.Clear();
        }

        /// <summary>
        /// Full reset that clears the fish, unsubscribes the event handlers and zeroes the kill
        /// counts, so Init is needed before the next round.
        /// </summary>
        public void ClearData()
        {
            ClearFish();

            RemoveListener();

            for (int i = 0; i < killedFishList.Length; i++)
            {
                killedFishList[i] = 0;
            }
        }


        /// <summary>
        /// Lock state lives on the local player's cannon, not in this class.
        /// </summary>
        public void SetLockFish(Fish f)
        {
            FishGameManager.instance.myConnon.lockFish = f;
        }

        /// <summary>
        /// 打到了某一条鱼
        /// </summary>
        public void BullectHitReq(Bullect bul)
        {
            // Every flying bullet calls this each frame. A bullet with a living locked fish is
            // tested only against that fish and passes through others. Otherwise fish are tested
            // in list order, and the first hit ends the search.
            if (bul.lockFish && !bul.lockFish.isDead)
            {
                hitRight(bul.lockFish, bul);
            }
            else
            {


                for (int i = 0; i < FishManager.instance.fishList.Count; i++)
                {
                    Fish f = FishManager.instance.fishList[i];
                    if (hitRight(f, bul))
                    {
                        break;
                    }
                }



            }

        }


        /// <summary>
        /// Hit test centred on the fish's obj/heart child. A fish without that child, or without a
        /// sprite on obj, can never be hit.
        /// </summary>
        private bool CheckHitFish(Fish f, Vector3 hitPoint, float minDis)
        {
            if (f == null)
            {
                return false;
            }
            Transform heart = f.transform.Find("obj/heart");
            if (heart == null)
            {
                return false;
            }
            // Kinds 18 and 19 use a circle of radius 2 world units, and kind 20 a circle of radius
            // 3.
            if (18 <= f.kind && f.kind <= 19)
            {

                return Vector3.Distance(heart.position, hitPoint) < 2;
            }
            else if (f.kind == 20)
            {
                return Vector3.Distance(heart.position, hitPoint) < 3;
            }
            else
            {
                SpriteRenderer renderer = f.transform.Find("obj").GetComponent<SpriteRenderer>();
                if (renderer == null || renderer.sprite == null)
                {
                    return false;
                }
                // Each half-extent is the sprite's half size minus its summed borders divided by
                // 100, at least minDis, plus 0.05. Bounds of 3 by 1 with borders summing to 40 and
                // 20 give collX = max(1.5 - 0.4, 0.55) + 0.05 = 1.15 and collY = max(0.5 - 0.2,
                // 0.55) + 0.05 = 0.6.
                float minWith = (renderer.sprite.border.x + renderer.sprite.border.z) / 100;
                float minHeight = (renderer.sprite.border.y + renderer.sprite.border.w) / 100;
                float collX = Mathf.Max(renderer.sprite.bounds.size.x / 2 - minWith, minDis) + 0.05f;
                float collY = Mathf.Max(renderer.sprite.bounds.size.y / 2 - minHeight, minDis) + 0.05f;

                Vector3 fangle = f.transform.localEulerAngles;

                // When the local x Euler angle lies in 60 to 120 or 240 to 300 degrees, the box is
                // treated as turned a quarter and its half-extents swap.
                if ((240 <= fangle.x && fangle.x <= 300) || (60 <= fangle.x && fangle.x <= 120))
                {
                    float temp = collX;
                    collX = collY;
                    collY = temp;
                }

                return (Mathf.Abs(heart.position.x - hitPoint.x) < collX && Mathf.Abs(heart.position.y - hitPoint.y) < collY);
            }
        }

        /// <summary>
        /// On a hit, the bullet goes back to the pool, the fish is told which platform index fired
        /// it, and a net is spawned at the bullet's position.
        /// </summary>
        private bool hitRight(Fish f, Bullect bul)
        {
            bool checkResult = false;
            if (f != null && !f.isDead)
            {
                checkResult = CheckHitFish(f, bul.transform.position, 0.55f);
            }

            if (checkResult)
            {
                bul.DestroyMyGameObject();
                f.HitFish(bul, (short)bul.myConnon.platform.index);
                Net.GetInstance(f, bul.transform.position, 1);
                return true;
            }
            return false;
        }


    }


}
