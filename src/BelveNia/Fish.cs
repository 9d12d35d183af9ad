/*
 * Manages pooled fish objects in the scene. The static GetInstance factories load a model, attach
 * extra fish under its ext1, ext2… slots, and may start a DOTween path sampled from a Bezier
 * curve. Freezing, resuming and boosting a fish only change that tween's timeScale. The fish is
 * recycled when its path completes, when KillFish ends its one-second death, or when DestroySelf
 * is called directly. Recycling resets the red tint and effect id, recurses into the extras,
 * deactivates the object and hands it to FishFactory, keyed by the number in its name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace BelveNia
{    
    public class Fish : MonoBehaviour {
        
        public Transform body;
        public int fishId;
        public int kind;
        /// <summary>
        /// Set from the first extra kind of a trace. A kind-30 fish uses this kind's model as its
        /// own.
        /// </summary>
        public int ex_kind;
        public int effectId;
        /// <summary>
        /// Holds the prefab's effectId, captured at spawn, so DestroySelf can undo the 3 written
        /// for kind-30 fish before the object is pooled.
        /// </summary>
        private int tempEffectId;
        /// <summary>
        /// ShootPlatform.SetLockedFish uses this as the y and z scale of the fish copy in its
        /// locked-fish panel. The default 40 gives a scale of (1, 40, 40).
        /// </summary>
        public int lockFishSize = 40;
        private Animator animator;
        /// <summary>
        /// The current path tween, null until a path is set. Freezing, resuming and speeding up all
        /// work by changing its timeScale.
        /// </summary>
        private Tweener tweener;
        public bool isDead;
        /// <summary>
        /// Path duration is distance / (speed * 0.1), so doubling speed halves the travel time.
        /// </summary>
        private float speed = 15.0f;
        /// <summary>
        /// Buffer of 100 sampled path points, overwritten by every path setup.
        /// </summary>
        Vector3[] vs = new Vector3[100];

        public float bodySize = 0.5f;
        /// <summary>
        /// Fish attached to the ext slots. DestroySelf recycles them together with their host.
        /// </summary>
        public List<Fish> extfish = new List<Fish>();

        void Awake(){
            // Requires a child named "obj" that carries an Animator. The dead animation and the
            // red tint both act on that child.
            body = transform.Find("obj");
            animator = body.GetComponent<Animator>();
        }

        /// <summary>
        /// Builds a fish from a trace: loads and places the model, copies the id and kinds,
        /// attaches the extras and starts the path through start, middle and end.
        /// </summary>
        public static Fish GetInstance(FishTrace tr, Vector3 start, Vector3 middle, Vector3 end)
        {
            int kind = tr.fish_kind;
            // Kind 30 borrows the model of its first extra kind. fish_kind_ex[0] is also read
            // below for every kind, so the array must never be empty.
            if (tr.fish_kind == 30)
            {
                kind = tr.fish_kind_ex[0];
            }
            Transform tf = ResourcesLoader.instance.LoadFish(kind, FishGameScene.instance.fishList).GetComponent<Transform>();
            if(tf == null) return null;
            tf.parent = FishGameScene.instance.fishList;
            // The name is the pool key: FishFactory.PushFish parses the number after '_'. A
            // kind-30 fish with extra 7 is named "fish_7".
            tf.name = "fish_" + kind;
            tf.gameObject.SetActive(true);
            Fish fish = tf.GetComponent<Fish>();
            tf.transform.position = start;
            fish.fishId = tr.fish_id;
            fish.kind = tr.fish_kind;
            fish.ex_kind = tr.fish_kind_ex[0];
            // Captured before the kind-30 override below, so DestroySelf can restore it.
            fish.tempEffectId = fish.effectId;
            fish.isDead = false;
            if (tr.fish_kind == 30)
                {
                    fish.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
                    fish.effectId = 3;
                }
            int i1;
            // Extra kinds go to ext1, ext2, … in order, and the loop stops at the first slot the
            // model lacks. For example, extras {7, 8, 9} on a model with only ext1 and ext2 attach
            // 7 and 8.
            for (i1 = 0; i1 < tr.fish_kind_ex.Length; i1++)
            {
                var ctf = tf.transform.Find("ext"+(i1+1)+"");
                if (ctf == null) break;
                var stf = ResourcesLoader.instance.LoadFish(tr.fish_kind_ex[i1], FishGameScene.instance.fishList).GetComponent<Transform>();
                stf.parent = ctf;
                stf.localPosition = Vector3.zero;
                stf.gameObject.SetActive(true);
                var sfish = stf.GetComponent<Fish>();
                fish.extfish.Add(sfish);
            }
            // With a config value of 5, speed becomes 18, and a 36-unit path takes 36 / 1.8 = 20
            // s.
            fish.speed = FishManager.fishSpeedConfig[tr.fish_kind] * 3.6f;
            fish.SetFishPath(start, middle, end);
            return fish;
        }


        /// <summary>
        /// Builds a fish by id and type without starting a path, under the given parent.
        /// ShootPlatform uses it for the locked-fish icon. For type 30 the model is exType's, and
        /// every slot up to ext4 gets an exType fish.
        /// </summary>
        public static Fish GetInstance(int id, int type, Vector3 start, int exType = 0,Transform parent = null)
        {
            if (parent == null)
            {
                parent = FishGameScene.instance.fishList;
            }
            int kind = type;
            if (type == 30)
            {
                kind = exType;
            }
            Transform tf = ResourcesLoader.instance.LoadFish(kind, FishGameScene.instance.fishList).GetComponent<Transform>();
            tf.parent = parent;
            if (tf == null) return null;
            // Named by type, not by the loaded model, so a type-30 fish is pooled under key 30.
            tf.name = "fish_" + type;
            tf.gameObject.SetActive(true);
            Fish fish = tf.GetComponent<Fish>();
            tf.transform.position = start;
            tf.transform.localEulerAngles = new Vector3(0, 90, 0);


            fish.fishId = id;
            fish.kind = type;
            fish.ex_kind = exType;
            fish.tempEffectId = fish.effectId;
            fish.isDead = false;
            // Runs after tempEffectId is captured, so the red tint and effectId 3 of a kind-30
            // fish can be undone later.
            fish.SetRedFish(); 
            int i1;
            for (i1 = 0; i1 < 4; i1++)
            {
                
                var ctf = tf.transform.Find("ext" + (i1 + 1) );
                if (ctf == null) break;
                var stf = ResourcesLoader.instance.LoadFish(exType, FishGameScene.instance.fishList).GetComponent<Transform>();
                stf.gameObject.SetActive(true);
                stf.parent = ctf;
                stf.localPosition = Vector3.zero;
                stf.localEulerAngles = new Vector3(0, 90, 0);
                stf.gameObject.SetActive(true);
                var sfish = stf.GetComponent<Fish>();
                // Only kind is assigned on the extras. They move with the host because they are
                // parented under its slots.
                sfish.kind = exType;
                fish.extfish.Add(sfish);
            }
            return fish;
        }
        /// <summary>
        ///鱼死亡以后还有重用机会 这里写死成红鱼
        /// </summary>
         private void SetRedFish()
        {
            if (kind == 30)
            {
                this.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
                effectId = 3;
            }
        }

        /// <summary>
        /// The speed assignment after SwimForward still takes effect. DoSwim's WaitForSeconds(0)
        /// defers SetFishPath to a later frame, by which time speed already holds sp.
        /// </summary>
        public static Fish GetInstance(int id, int type, Vector3 start, Vector3 forward, int sp = 15, Transform parent = null)
        {
            Fish fish = GetInstance(id, type, start, 0, null);
            if (fish)
            {
                fish.SwimForward(start, forward, 15);
                fish.speed = sp;
            }
            return fish;
        }

        /// <summary>
        /// Samples the curve built from s, m, Vector3.zero and z at t = 0.00, 0.01 … 0.99, then
        /// tweens along the points linearly for (|s−m| + |m−z|) / (speed × 0.1) seconds. Two legs
        /// of 10 at speed 15 take 20 / 1.5 ≈ 13.3 s. When the path completes, ItweenAnimationEnd
        /// recycles the fish.
        /// </summary>
        private void SetFishPath(Vector3 s, Vector3 m, Vector3 z, float delay = 0)
        {

            var b = new Bezier(s, m, Vector3.zero, z);
            for (int i = 0; i < 100; i++)
            {
                var p = b.GetPointAtTime(i * 0.01f);
                vs[i] = p;
            }
            var dist = Vector3.Distance(s, m) + Vector3.Distance(m, z);
            tweener = transform.DOPath(vs, dist / (speed * 0.1f)).SetEase(Ease.Linear).
                SetLookAt(-1f).OnComplete(ItweenAnimationEnd);
            // Kinds above 25 re-pin their ext slots every 0.3 s, starting after 1 s. DestroySelf
            // cancels this.
            if (kind > 25)
            {
                InvokeRepeating("SetFishSide", 1f, 0.3f);
            }
            
        }

        /// <summary>
        /// 鱼随时集合
        /// </summary>
        void SetFishSide()
        {
            // Checks ext1 to ext5 and stops at the first missing slot. Each slot found keeps its
            // world x and y, but its z is forced to -0.5.
            for (int i = 0; i < 5; i++)
            {
                var ctf = transform.Find("ext" + (i + 1) + "");
                if (ctf == null) break;
                ctf.transform.position = new Vector3(ctf.position.x, ctf.position.y, -0.5f);
            }
        }
        /// <summary>
        /// An s of 0 keeps the current speed. The path starts after delay seconds.
        /// </summary>
        public void Swim(Vector3 from, Vector3 mid, Vector3 end, float delay = 0, float s = 0)
        {
            if (s != 0)
            {
                speed = s;
            }
            StartCoroutine(DoSwim(from, mid, end, delay));
        }

        /// <summary>
        /// Runs the first leg after delay; its completion does nothing. It then waits delay + 38 s
        /// regardless of that leg's length, snaps to the leg's end and starts a second leg 5 and 10
        /// units further along forward. The second leg's completion recycles the fish.
        /// </summary>
        IEnumerator DoSwimMid(Vector3 from, Vector3 mid, Vector3 end, Vector3 forward, float delay)
        {
            transform.position = from;
            yield return new WaitForSeconds(delay);

            SetFishPathEx(from, mid, end, delay);
            yield return new WaitForSeconds(delay + 38f);
            transform.position = end;
            var s_mid = end + forward * 5;
            var s_end = end + forward * 10;
            SetFishPath(end, s_mid, s_end, delay);
        }
        /// <summary>
        /// With start (0,0,0) and forward (1,0,0), the first leg ends at (3,0,0) and the second
        /// runs from there to (13,0,0).
        /// </summary>
        public void SwimToMid(Vector3 start, Vector3 forward, float speed = 15)
        {
            this.speed = speed;
            var m_mid = start + forward * 1.5f;
            var m_end = start + forward * 3;
            StartCoroutine(DoSwimMid(start, m_mid, m_end, forward, 0));
        }

        /// <summary>
        /// Uses the same sampling and timing as SetFishPath, but completion calls
        /// ItweenAnimationMid, so the fish survives for DoSwimMid's second leg. No slot pinning is
        /// started here.
        /// </summary>
        private void SetFishPathEx(Vector3 s, Vector3 m, Vector3 z, float delay = 0)
        {
            var b = new Bezier(s, m, Vector3.zero, z);
            for (int i = 0; i < 100; i++)
            {
                var p = b.GetPointAtTime(i * 0.01f);
                vs[i] = p;
            }
            var dist = Vector3.Distance(s, m) + Vector3.Distance(m, z);
            tweener = transform.DOPath(vs, dist / (speed * 0.1f)).SetEase(Ease.Linear).
                SetLookAt(-1f).OnComplete(ItweenAnimationMid);

        }
        void ItweenAnimationMid()
        { 
        }

        IEnumerator DoSwim(Vector3 from, Vector3 mid, Vector3 end, float delay)
        {
            transform.position = from;
            yield return new WaitForSeconds(delay);
            SetFishPath(from, mid, end, delay);
        }

        /// <summary>
        /// Control points lie 10 and 20 units along forward. With a unit forward at speed 15, the
        /// run takes 20 / 1.5 ≈ 13.3 s.
        /// </summary>
        public void SwimForward(Vector3 start, Vector3 forward, float speed = 15)
        {
            this.speed = speed;
            var mid = start + forward * 10;
            var end = start + forward * 20;
            StartCoroutine(DoSwim(start, mid, end, 0));
        }

        /// <summary>
        /// Resumes normal speed and stops a pending DoStopMove. Stopping by name works because
        /// StopMove starts it by its string name.
        /// </summary>
        public void BeginMove()
        {
            if (tweener != null)
            {
                tweener.timeScale = 1;
                StopCoroutine("DoStopMove");
            }
        }
        public void StopMove()
        {
            StartCoroutine("DoStopMove");
        }
        /// <summary>
        /// Freezes the path for 15 s and then resumes it, unless BeginMove or KillFish stops this
        /// coroutine first.
        /// </summary>
        IEnumerator DoStopMove()
        {
            if (tweener != null)
            {
                tweener.timeScale = 0;
                yield return new WaitForSeconds(15);
                if (tweener != null)
                {
                    tweener.timeScale = 1;
                }
            }
        }
        /// <summary>
        /// Runs the rest of the path 20 times faster, so 10 s left finishes in 0.5 s. The boost
        /// lasts until BeginMove resets it.
        /// </summary>
        public void AddSpeed()
        {
            if (tweener != null)
            {
                tweener.timeScale = 20;
            }
        }

        /// <summary>
        /// Called when the path finishes. Recycles the fish and unregisters it from FishManager.
        /// </summary>
        void ItweenAnimationEnd()
        {
            if (gameObject)
            {
                DestroySelf();
            }
            FishManager.instance.RemoveFish(this);
        }

        /// <summary>
        /// Only sends a catch request built from the bullet and chair id i. The fish itself is not
        /// changed here.
        /// </summary>
        public void HitFish(Bullect bul,short i)
        {
            CMD_C_CatchFish data;
            data = default(CMD_C_CatchFish);
            data.bullet_id = bul.bid;
            data.bullet_kind = bul.bKind;
            data.bullet_mulriple = bul.myConnon.platform.bullet_mulriple;
            data.chair_id = i;
            data.fish_id = fishId;
            GameLogicTable.Instance.CatchFishReq(data);
        }

        /// <summary>
        /// Unregisters first and stops any freeze. It then kills the transform's tweens so the path
        /// cannot complete and recycle early, plays "dead", and recycles after 1 s.
        /// </summary>
        public void KillFish()
        {
            FishManager.instance.RemoveFish(this);
            StopCoroutine("DoStopMove");
            if (this.transform)
            {
                this.transform.DOKill();
            }
            animator.Play("dead");
            StartCoroutine(Dead());
        }

        IEnumerator Dead()
        {
            yield return new WaitForSeconds(1);
            DestroySelf();
        }

        /// <summary>
        /// Direction runs from the obj/heart child to obj/head, so the model must contain both.
        /// </summary>
        public Vector3 FaceDir()
        {
            var head = transform.Find("obj/head");
            var heart = transform.Find("obj/heart");
            Vector3 dir = head.position - heart.position;
            return dir.normalized;
        }

        /// <summary>
        /// Recycles the fish and its extras. On a second call the activeSelf check skips the pool
        /// push, so only the resets repeat.
        /// </summary>
        public void DestroySelf()
        {
            if (this.gameObject == null)
            {
                return;
            }
            if (extfish != null)
            {
                for (int j = 0; j < extfish.Count; j++)
                {
                    var sfish = extfish[j];
                    if (sfish != null)
                    {
                        sfish.DestroySelf();
                    }
                }
                extfish.Clear();
            }
            
            // Undoes the kind-30 red tint and effect id, so a pooled object returns in its prefab
            // state.
            var trf = transform.Find("obj");
            if (trf != null)
            {
                var spriteRenderer = trf.GetComponent<SpriteRenderer>();
                if (spriteRenderer != null)
                {
                    spriteRenderer.color = Color.white;
                }
            }
            effectId = tempEffectId;
            CancelInvoke("SetFishSide");

            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                Tools.HNSingleton<FishFactory>.Instance.PushFish(this.gameObject);
            }
        }
    }
}
