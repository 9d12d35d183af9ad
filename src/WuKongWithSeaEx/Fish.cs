/*
 * Controls one swimming fish: spawning, moving along a path, pausing or speeding up, being hit and
 * caught, and returning to the pool. Each GetInstance overload loads a prefab through
 * ResourcesLoader and sets the id, kind and effect. It can attach child fish at anchors named
 * ext1, ext2 and so on, then starts a DOTween path. Kind 24 is loaded with the prefab of its extra
 * kind, tinted red and given effect 3. When a path finishes or the fish is killed, DestroySelf
 * restores the tint, effect and child fish, then hands the object to FishFactory. tempEffectId
 * keeps the prefab's effectId so this restore can undo the override.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Tools;

namespace WuKongWithSeaEx
{
    public class Fish : MonoBehaviour
    {

        public SpriteRenderer         sr;
        private DOTweenPath tweenPath;
        public  Transform   body;
        public  int         fishId;
        public int kind;
        public int ex_kind;
        public int fullScreenCoin;
        public int lockFishSize = 40;
        private  float       speed    = 15f;
        /// <summary>
        /// Sample buffer that the path tweens read. It holds 100 points for SetFishPath and 25 for
        /// SetFishPathEx, and each method reallocates it when the size differs.
        /// </summary>
        private  Vector3[]   vs       = new Vector3[100];
        public   float       bodySize = 0.5f;
        public int effectId;
        private int tempEffectId;

        public Transform heart;

        /// <summary>
        /// Child fish attached at the ext anchors. DestroySelf returns each of them to the pool and
        /// empties the list, so a pooled parent starts again with no children.
        /// </summary>
        public List<Fish> extfish = new List<Fish>();
        private Animator animator;

        /// <summary>
        /// The current path tween. The pause, resume and speed-up methods act only on this tween,
        /// through its timeScale.
        /// </summary>
        public Tweener tweener;

        public bool isDead;

        public bool isInScreen = false; //鱼是否在屏幕内

        void Awake()
        {
            body = transform.Find("obj");
            sr = body.GetComponent<SpriteRenderer>();
            animator = body.GetComponent<Animator>();
        }

        public static Fish GetInstance(FishTrace tr, Vector3 start, Vector3 middle, Vector3 end)
        {
            // Kind 24 has no prefab of its own here: it loads the prefab of its first extra kind.
            // For example, kind 24 with extra kind 6 loads prefab 6, shows it in red, and keeps
            // kind 24 in f.kind.
            int index = tr.fish_kind;
            if (tr.fish_kind == 24)
            {
                index = tr.fish_kind_ex[0];
            }
            Transform obj = ResourcesLoader.instance.LoadFish(index, FishGameScene.instance.fishList, true).GetComponent<Transform>();
            if (obj == null)
            {
                return null;
            }
            obj.parent = FishGameScene.instance.fishList;
            // The name carries the loaded prefab index. FishFactory.PushFish later parses this
            // number back as the pool key.
            obj.name = "fish_" + index;
            obj.gameObject.SetActive(true);
            Fish f = obj.GetComponent<Fish>();
            obj.transform.position = start;
            f.fishId = tr.fish_id;
            f.isDead = false;
            f.kind = tr.fish_kind;
            f.ex_kind = tr.fish_kind_ex[0];
            f.tempEffectId = f.effectId;
            f.heart = f.transform.Find("obj/heart");
            if (tr.fish_kind == 24)
            {
                //鱼化作大红鱼 计算反应
                if (f.ex_kind == 6)
                {
                    //分身的鱼需要变颜色 即如果是孔雀变大红
                    f.transform.Find("obj").GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
                }
                else
                {
                    f.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
                }
                f.effectId = 3; //改变反映
            }
            // Attaches one child fish per entry of fish_kind_ex to anchors ext1, ext2 and so on,
            // in order. It stops at the first missing anchor, so any extra entries are ignored.
            for (int i = 0; i < tr.fish_kind_ex.Length; i++)
            {
                Transform ext = obj.transform.Find("ext" + (i + 1));
                if (ext == null)
                {
                    break;
                }
                Transform extfish = ResourcesLoader.instance.LoadFish(tr.fish_kind_ex[i], FishGameScene.instance.fishList, true).GetComponent<Transform>();
                extfish.parent                  = ext;
                extfish.localPosition           = Vector3.zero;
                extfish.localEulerAngles        = Vector3.zero;
                extfish.gameObject.SetActive(true);
                f.isDead = false;
                Fish eFish = extfish.GetComponent<Fish>();
                f.extfish.Add(eFish);
            }
            // Path speed. The tween runs at speed*0.1 units per second. For example, a configured
            // speed of 5 gives 18, so the fish moves 1.8 units per second.
            f.speed = FishManager.fishSpeedConfig[tr.fish_kind] * 3.6f;
            f.SetFishPath(start, middle, end, 0f);
            return f;
        }

        public static Fish GetInstance(int fishKind, int fishId, DOTweenPath path)
        {
            int index = fishKind;
            Transform obj = ResourcesLoader.instance.LoadFish(index, FishGameScene.instance.fishList, true).GetComponent<Transform>();
            if (obj == null)
            {
                return null;
            }
            obj.parent = FishGameScene.instance.fishList;
            obj.name = "fish_" + index;
            obj.gameObject.SetActive(true);
            Fish f = obj.GetComponent<Fish>();
            // Starts at the first waypoint of the editor-made path. The tween then follows the
            // remaining waypoints.
            obj.transform.position = path.wps[0];
            f.fishId = fishId;
            f.isDead = false;
            f.kind = fishKind;
            f.tempEffectId = f.effectId;
            f.heart = f.transform.Find("obj/heart");
            f.speed = FishManager.fishSpeedConfig[fishKind] * 3.6f;
            f.SetFishPath(path);
            return f;
        }

        public static Fish GetInstance(int id, int type, Vector3 start, int exType = 0, Transform parent = null)
        {
            if (parent == null)
            {
                parent = FishGameScene.instance.fishList;
            }

            int index = type;
            if (type == 24)
            {
                index = exType;
            }

            Transform obj = ResourcesLoader.instance.LoadFish(index, FishGameScene.instance.fishList, true).GetComponent<Transform>();
            obj.parent = parent;

            if (obj == null)
            {
                return null;
            }

            // This overload names the object by type rather than by the loaded index. That number
            // becomes the FishFactory pool key, so a kind 24 fish goes back into bucket 24.
            obj.name = "fish_" + type;
            obj.gameObject.SetActive(true);
            Fish f = obj.GetComponent<Fish>();
            obj.transform.position = start;
            obj.transform.localEulerAngles = new Vector3(0, 90, 0);
            f.fishId = id;
            f.tempEffectId = f.effectId;
            f.kind = type;
            f.ex_kind = exType;
            f.heart = f.transform.Find("obj/heart");

            f.SetRedFish();
            // Each anchor gets a fresh fish of exType, up to four anchors and stopping at the
            // first missing one.
            for (int i = 0; i < 4; i++) //最多支持四条小鱼
            {
                Transform ext = obj.transform.Find("ext" + (i + 1));
                if (ext == null)
                {
                    break;
                }
                Transform extfish = ResourcesLoader.instance.LoadFish(exType, FishGameScene.instance.fishList, true).GetComponent<Transform>();
                extfish.gameObject.SetActive(true);
                extfish.parent = ext;
                extfish.localPosition = Vector3.zero;
                extfish.localEulerAngles = new Vector3(0, 0, 0);
                extfish.gameObject.SetActive(true);
                Fish eFish = extfish.GetComponent<Fish>();
                eFish.kind = exType;
                f.extfish.Add(eFish);
            }
            return f;
        }

        private void SetRedFish()
        {
            if (kind == 24)
            {
                transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
                effectId = 3; //改变反映
            }
        }
        //支持群鱼速度适应轨迹
        public static Fish GetInstance(int id, int type, Vector3 start, Vector3 forward, int ext_type, int sp = 15, Transform parent = null)
        {
            // Builds the fish at start, then runs it along a straight path 20 units along forward.
            // After the swim has started, speed is replaced by sp.
            Fish fish = GetInstance(id, type, start, ext_type, null);
            if (fish)
            {
                fish.SwimForward(start, forward, 15);
                fish.speed = sp;
            }
            return fish;
        }
        private void SetFishPath(Vector3 s, Vector3 m, Vector3 z, float delay = 0, bool isEnd = true)
        {
            // A Bezier curve built from start, middle, a zero vector and end is sampled at t = 0,
            // 0.01, …, 0.99. The tween length is estimated from the two straight legs s→m→z. For
            // example, legs of 10 and 10 at speed 15 give 20/1.5, about 13.3 seconds.
            Bezier be = new Bezier(s, m, Vector3.zero, z);
            if (vs.Length != 100)
            {
                vs = new Vector3[100];
            }
            for (int i = 0; i < 100; i++)
            {
                Vector3 p = be.GetPointAtTime(i * 0.01f);
                vs[i] = p;
            }
            float length = Vector3.Distance(s, m) + Vector3.Distance(m, z);
            if (isEnd)
            {
                // With isEnd set, finishing the path destroys the fish and removes it from
                // FishManager. ItweenAnimationWait does nothing, so in that branch the fish stays
                // at the end point.
                tweener = transform.DOPath(vs, length / (speed * 0.1f), PathType.Linear, PathMode.Full3D).SetLookAt(-1f).OnComplete(ItweenAnimationEnd).SetEase(Ease.Linear);
            }
            else
            {
                tweener = transform.DOPath(vs, length / (speed * 0.1f), PathType.Linear, PathMode.Full3D).SetLookAt(-1f).OnComplete(ItweenAnimationWait).SetEase(Ease.Linear);
            }
            if (kind > 25)
            {
                // For kinds above 25, after 1 second and then every 0.3 seconds, the world z of
                // the ext anchors is pinned to -0.5. DestroySelf cancels this.
                InvokeRepeating("SetFishSide", 1, 0.3f);
            }
        }
        private void SetFishPath(DOTweenPath path)
        {
            float length = 0;
            // The duration comes from the summed segment lengths that the DOTweenPath stored. The
            // path's own delay and an OutQuad ease are applied, so the fish slows down toward the
            // end.
            foreach (var len in path.path.wpLengths)
            {
                length += len;
            }
            tweener = transform.DOPath(path.wps.ToArray(), length / (speed * 0.1f), PathType.CatmullRom, PathMode.Full3D).SetLookAt(-1f).SetDelay(path.delay).OnComplete(ItweenAnimationEnd).SetEase(Ease.OutQuad);
        }
        private void SetFishSide()
        {
            for (int i = 0; i < 5; i++)
            {
                Transform ext = transform.Find("ext" + (i + 1));
                if (ext == null)
                {
                    break;
                }

                // Only the z coordinate changes, so the attached child fish keep their place on
                // screen.
                ext.transform.position = new Vector3(ext.position.x, ext.position.y, -0.5f);
            }
        }
        public void Swim(Vector3 from, Vector3 mid, Vector3 end, float delay = 0, float s = 0)
        {
            if (s != 0)
            {
                speed = s;
            }
            StartCoroutine(DoSwim(from, mid, end, delay));
        }
        private IEnumerator DoSwimMid(Vector3 from, Vector3 mid, Vector3 end, Vector3 forward, float delay)
        {
            transform.position = from;
            yield return new WaitForSeconds(delay);
            SetFishPathEx(from, mid, end, delay);
            // The second wait starts after the first path has begun, so the fish snaps to end
            // delay+38 seconds after that. It then continues 10 more units along forward.
            yield return new WaitForSeconds(delay + 38f);
            transform.position = end;
            Vector3 mid2 = end + forward * 5;
            Vector3 end2 = end + forward * 10;
            SetFishPathEx(end, mid2, end2, delay);
        }
        public void SwimToMid(Vector3 start, Vector3 forward, float speed = 15)
        {
            this.speed = speed;
            // The short first leg reaches 3 units along forward through a midpoint at 1.5.
            Vector3 mid = start + forward * 1.5f;
            Vector3 end = start + forward * 3f;
            StartCoroutine(DoSwimMid(start, mid, end, forward, 0));
        }
        //让鱼用25个点的小短线来运动
        private void SetFishPathEx(Vector3 s, Vector3 m, Vector3 z, float delay = 0)
        {
            if (vs.Length != 25)
            {
                vs = new Vector3[25];
            }
            Bezier be = new Bezier(s, m, Vector3.zero, z);
            for (int i = 0; i < 25; i++)
            {
                Vector3 p = be.GetPointAtTime(i * 0.04f);
                vs[i] = p;
            }
            float length = Vector3.Distance(s, m) + Vector3.Distance(m, z);
            // Completion goes to an empty handler, so these short paths never destroy or remove
            // the fish on their own.
            tweener = transform.DOPath(vs, length / (speed * 0.1f), PathType.Linear, PathMode.Full3D).SetLookAt(-1f).OnComplete(ItweenAnimationMid).SetEase(Ease.Linear);
        }
        private void ItweenAnimationMid()
        {
        }
        private IEnumerator DoSwim(Vector3 from, Vector3 mid, Vector3 end, float delay, bool isEnd = true)
        {
            transform.position = from;
            yield return new WaitForSeconds(delay);
            SetFishPath(from, mid, end, delay, isEnd);
        }
        public void SwimForward(Vector3 start, Vector3 forward, float speed = 15)
        {
            this.speed = speed;
            Vector3 mid = start + forward * 10f;
            Vector3 end = start + forward * 20;
            StartCoroutine(DoSwim(start, mid, end, 0, true));
        }

        // 添加子弹发的特定方向上鱼的速度
        public void SwimForward5(Vector3 start, Vector3 forward, float speed = 15)
        {
            this.speed = speed;
            Vector3 mid = start + forward * 10f;
            Vector3 end = start + forward * 20;
            // Unlike SwimForward, this starts the 25-point path at once, with no coroutine and no
            // removal when the path ends.
            transform.position = start;
            SetFishPathEx(start, mid, end, 0);
        }

        public void SwinForwardToSecond(Vector3 start, Vector3 forward, int forwardLength, float timeToEnd, float speed = 3)//游到指定位置后等待：timeToEnd秒，然后直行
        {
            this.speed = speed;
            // mid and end2 are the same point, so the first leg is a straight run of
            // forwardLength.
            Vector3 mid = start + forward * forwardLength;
            Vector3 end2 = Vector3.zero;
            if (forwardLength != 0)
            {
                end2 = start + forward * forwardLength;
                StartCoroutine(DoSwim(start, mid, end2, 0, false));
                // The travel time of the first leg is added to the wait. For example,
                // forwardLength 6 at speed 3 adds 6/0.3 = 20 seconds, so the second leg starts
                // timeToEnd seconds after the fish arrives.
                timeToEnd += (Vector3.Distance(start, mid) + Vector3.Distance(mid, end2)) / (this.speed * 0.1f);
            }
            else
            {
                // With forwardLength 0 the fish does not move and only waits at start before the
                // final run.
                end2 = start;
            }

            StartCoroutine(SwinForwarToEnd(end2, forward, timeToEnd));
        }

        IEnumerator SwinForwarToEnd(Vector3 start, Vector3 forward, float _timer)//游到指定位置后等待：timeToEnd秒，然后直行
        {
            yield return new WaitForSeconds(_timer);
            // Kills any tween still running on this transform before the final leg starts: 10
            // units along forward, removing the fish at the end.
            transform.DOKill(false);
            Vector3 mid = start + forward * 2;
            Vector3 end = start + forward * 10;
            StartCoroutine(DoSwim(start, mid, end, 0, true));
        }

        public void BeginMove()
        {//恢复鱼动
            if (tweener != null)
            {
                tweener.timeScale = 1;
                // DoStopMove is started by its name string, which lets this string-based
                // StopCoroutine cancel the pending 15-second resume.
                StopCoroutine("DoStopMove");
            }
        }
        public void StopMove()
        {
            StartCoroutine("DoStopMove");
        }
        IEnumerator DoStopMove()
        {
            if (tweener != null)
            {
                // Freezes the tween without killing it. After 15 seconds it resumes on its own
                // unless BeginMove or KillFish stops this coroutine first.
                tweener.timeScale = 0;

                yield return new WaitForSeconds(15);
                if (tweener != null)
                {
                    tweener.timeScale = 1;
                }
            }
        }

        public void AddSpeed()
        {
            if (tweener != null)
            {
                // Runs the current path 20 times faster, for example to clear fish off the screen
                // quickly.
                tweener.timeScale = 20;
            }
        }

        void ItweenAnimationEnd()
        {
            if (this.gameObject)
            {
                DestroySelf();
            }
            // Removal from FishManager runs even when the GameObject check fails.
            FishManager.instance.RemoveFish(this);
        }

        void ItweenAnimationWait()
        {
        }

        public void HitFish(Bullect bul, short i)
        {
            // Sends a catch request to the game logic with the bullet id, kind and multiple from
            // the firing cannon's platform, the shooter's chair id and this fish's id. This fish's
            // state does not change here.
            CMD_C_CatchFish req = new CMD_C_CatchFish();
            req.bullet_id = bul.bid;
            req.bullet_kind = bul.bKind;
            req.bullet_mulriple = bul.myConnon.platform.bullet_mulriple;
            req.chair_id = i;
            req.fish_id = fishId;
            GameLogicTable.Instance.CatchFishReq(req);
        }

        public void KillFish()
        {
            //动画
            FishManager.instance.RemoveFish(this);
            StopCoroutine("DoStopMove");
            transform.DOKill(false);
            animator.Play("dile");
            StartCoroutine(Dead());
        }

        IEnumerator Dead()
        {
            yield return new WaitForSeconds(1);
            DestroySelf();
        }

        public Vector3 FaceDir()
        {
            // Normalized direction from the heart anchor to the head anchor. The heart anchor is
            // looked up again if it was not cached.
            Transform head = transform.Find("obj/head");
            if (this.heart == null)
            {
                this.heart = transform.Find("obj/heart");
            }
            return (head.position - this.heart.position).normalized;
        }

        public void DestroySelf()
        {
            if (this.gameObject == null)
            {
                return;
            }
            // Child fish are returned to the pool first and the list is cleared, so a reused
            // parent does not keep old children.
            if (extfish != null)
            {
                for (int i = 0; i < extfish.Count; i++)
                {
                    Fish ef = extfish[i];
                    if (ef != null)
                    {
                        ef.DestroySelf();
                    }
                }
                extfish.Clear();
            }
            Transform bodyLast = transform.Find("obj");
            if (bodyLast != null)
            {
                SpriteRenderer spr = bodyLast.GetComponent<SpriteRenderer>();
                if (spr != null)
                {
                    spr.color = Color.white;
                }
            }
            effectId = tempEffectId;
            // Kind 21 stops all music when it leaves.
            if (kind == 21)
            {
                HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            }
            CancelInvoke("CheckInScreen");
            CancelInvoke("SetFishSide");
            // The activeSelf check means a fish that is already hidden is not pushed into
            // FishFactory a second time.
            if (this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(false);
                HNSingleton<FishFactory>.Instance.PushFish(this.gameObject);
            }
        }

        public void CheckInScreen() //因迁就老代码，将判断是否在屏幕内的方法提前到鱼对象当中
        {
            Vector3 worldvec3 = FishGameUI.instance.sceneCamera.WorldToScreenPoint(this.transform.position);
            // Inside means strictly within the screen rectangle. A point exactly on an edge counts
            // as off screen.
            if (worldvec3.x > 0 && worldvec3.y > 0 && worldvec3.y < Screen.height && worldvec3.x < Screen.width)
            {//判断鱼是否在屏幕内，动态设置
                isInScreen = true;
            }
            else
            {
                isInScreen = false;
            }
        }
    }
}
