/*
 * Spawns fish objects through ResourcesLoader, sets their id and kind, and moves them along Bezier
 * paths with DOTween. The GetInstance overloads load a prefab, name it "fish_<kind>", fill each
 * "extN" child slot with a companion fish, and then either start a path or leave the fish in
 * place. When a path tween finishes, ItweenAnimationEnd returns the fish to the FishFactory pool
 * and removes it from FishManager. KillFish does the same after a one-second death animation.
 * DestroySelf undoes the per-spawn changes (red tint, effectId) because pooled objects are reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace EastSeaCatching
{
    /// <summary>
    /// Each instance is reused through FishFactory, so anything GetInstance changes must be
    /// restored in DestroySelf.
    /// </summary>
    public class Fish : MonoBehaviour {
		public Transform body;	//	鱼的身体动画相关
		public int fishId;	//	鱼的ID
		public int kind;
        public int ex_kind;
		public int effectId;
        public int lockFishSize = 40;
		public int fullScreenCoin = 0;
		/// <summary>
		/// Holds the prefab's effectId, captured at spawn, so DestroySelf can undo the override
		/// applied to FISH_TIAN_YU fish.
		/// </summary>
		private int tempEffectId;
		private Animator animator;	//	身体动画
        /// <summary>
        /// Path duration is distance / (speed * 0.1), so the default 15 moves the fish about 1.5
        /// units per second.
        /// </summary>
        private float speed = 15;
        /// <summary>
        /// One buffer of 100 sampled curve points, overwritten by every SetFishPath and
        /// SetFishPathEx call.
        /// </summary>
        private Vector3[] vs = new Vector3[100];
		public bool isDead = false;		//	是否已经死了
		public float bodySize = 0.5f;
        public List<Fish> extfish = new List<Fish>();
        /// <summary>
        /// The current DOPath tween; BeginMove, StopMove and AddSpeed change only its timeScale. It
        /// stays null until a path is built.
        /// </summary>
        private Tweener tweener;
		/// <summary>
		/// The prefab must have a child "obj" with an Animator, because KillFish plays "dead" on
		/// it.
		/// </summary>
		void Awake(){
			body = transform.Find ("obj");
			animator = body.GetComponent<Animator>();
		}

		//	获取鱼实例
		public static Fish GetInstance(FishTrace tr,Vector3 start,Vector3 middle,Vector3 end)
		{
			// For FISH_TIAN_YU the prefab is the first extended kind, while fish.kind keeps
			// FISH_TIAN_YU so that the red tint below applies.
			int type = tr.fish_kind;
			if (tr.fish_kind == (int)FishType.FISH_TIAN_YU) {
				type = tr.fish_kind_ex[0];
			}

			Transform tr1 = ResourcesLoader.instance.LoadFish (type, FishGameScene.instance.fishList).GetComponent<Transform>();
			if (tr1 == null) {
				return null;
			}
			tr1.parent = FishGameScene.instance.fishList;
			//	激活鱼的物体
			tr1.name = "fish_" + type;
			tr1.gameObject.SetActive (true);
			Fish fish = tr1.GetComponent<Fish> ();
			tr1.transform.position = start;
			fish.fishId = tr.fish_id;
			fish.kind = tr.fish_kind;
			// fish_kind_ex is read at index 0 unconditionally, so it needs at least one element.
			fish.ex_kind = tr.fish_kind_ex [0];
			fish.tempEffectId = fish.effectId;
			fish.isDead = false;
			//	如果是红鱼
			if(tr.fish_kind == (int)FishType.FISH_TIAN_YU){
				fish.transform.Find ("obj").GetComponent<SpriteRenderer> ().color = Color.red;
				fish.effectId = 3;
			}
			// Adds one companion per fish_kind_ex entry, each at child "ext1", "ext2" and so on.
			// The loop stops at the first missing slot, so entries beyond the prefab's slots are
			// ignored.
			for (int i = 0; i < tr.fish_kind_ex.Length; i++) {
				Transform extTran = tr1.transform.Find ("ext" + (i + 1) + "");
				if (extTran == null) {
					break;
				};
				Transform extraFish = ResourcesLoader.instance.LoadFish (tr.fish_kind_ex [i], FishGameScene.instance.fishList).GetComponent<Transform> ();
				extraFish.parent = extTran;
				extraFish.localPosition = Vector3.zero;
				extraFish.gameObject.SetActive (true);
				Fish extF = extraFish.GetComponent<Fish> ();
				fish.extfish.Add (extF);
			}
			// Speed must be set before SetFishPath, because the tween duration is computed from it
			// there.
			fish.speed = FishManager.fishSpeedConfig [tr.fish_kind]*3.6f;
			fish.SetFishPath (start, middle,end);
			return fish;
		}

		/// <summary>
		/// Spawns a fish without a path, turned to local Y 90, with up to four "extN" slots all
		/// filled with the exType prefab. The parent defaults to the scene's fish list.
		/// ShootPlatform uses this overload with id 0 for its lock preview.
		/// </summary>
		public static Fish GetInstance(int id,int type,Vector3 start,int exType = 0, Transform parent = null)
		{
            if (parent == null)
                parent = FishGameScene.instance.fishList;

            int fishType = type;
            if (type == (int)FishType.FISH_TIAN_YU)
                fishType = exType;

            Transform tr = ResourcesLoader.instance.LoadFish(fishType, FishGameScene.instance.fishList).GetComponent<Transform>();
            tr.parent = parent;
            if (tr == null) {
				return null;
			}
			//	激活鱼的物体
			tr.name = "fish_"+type;
			tr.gameObject.SetActive (true);
			Fish fish = tr.GetComponent<Fish> ();
			tr.transform.position = start;
            tr.transform.localEulerAngles = new Vector3(0, 90, 0);
            fish.isDead = false;
			fish.fishId = id;
			fish.kind = type;
			fish.ex_kind = exType;

			fish.tempEffectId = fish.effectId;
			fish.SetRedFish ();
            
            for (int i = 0; i < 4; i++)
            {
                Transform extTran = tr.transform.Find("ext" + (i + 1) + "");
                if (extTran == null)
                {
                    break;
                };
                Transform extraFish = ResourcesLoader.instance.LoadFish(exType, FishGameScene.instance.fishList).GetComponent<Transform>();
                extraFish.gameObject.SetActive(true);
                extraFish.parent = extTran;
                extraFish.localPosition = Vector3.zero;
                extraFish.localEulerAngles = new Vector3(0, 90, 0);
                extraFish.gameObject.SetActive(true);
                Fish extF = extraFish.GetComponent<Fish>();
                extF.kind = exType;
                fish.extfish.Add(extF);
            }

			return fish;
		}

		/// <summary>
		/// Tints "obj" red and forces effectId 3 only for FISH_TIAN_YU. DestroySelf restores both
		/// values.
		/// </summary>
		void SetRedFish(){
			if (kind == (int)FishType.FISH_TIAN_YU) {
				transform.Find ("obj").GetComponent<SpriteRenderer> ().color = Color.red;
				effectId = 3;
			}
		}

		/// <summary>
		/// SwimForward first sets speed to its default of 15. DoSwim builds the path only after its
		/// WaitForSeconds yield, by which time speed has been set to sp, so sp decides the
		/// duration.
		/// </summary>
		public static Fish GetInstance(int id,int type,Vector3 start,Vector3 forward,int sp = 15,Transform parent = null)
		{
			Fish f = GetInstance (id, type, start, 0, null);
			if (f) {
				f.SwimForward (start, forward);
				f.speed = sp;
			}
			return f;
		}

		void SetFishPath(Vector3 s,Vector3 m,Vector3 z,float delay =0) {
			Bezier curve = new Bezier(s, m, Vector3.zero, z);
			// t runs from 0 to 0.99 in steps of 0.01; t = 1 is not sampled.
			for (int j = 0; j < 100; j++) {
				Vector3 pos = curve.GetPointAtTime(j*0.01f);
				vs [j] = pos;
			}
			// Duration uses the control polygon length s→m→z, not the curve length. For example,
			// legs of 10 and 10 at speed 15 give 20 / 1.5 ≈ 13.3 s at a linear ease.
			float d = Vector3.Distance (s, m)+ Vector3.Distance (m, z);
			tweener = transform.DOPath (vs, d/(speed*0.1f)).SetLookAt (-1).SetEase (Ease.Linear).OnComplete(ItweenAnimationEnd);
            // For kinds above 25, SetFishSide runs every 0.3 s after a 1 s delay, until the object
            // is destroyed or the repeat is cancelled.
            if (kind > 25)
            {
                this.InvokeRepeating("SetFishSide", 1, 0.3f);
            }
        }

        /// <summary>
        /// Pins up to five "extN" slots to world z -0.5 and keeps their x and y.
        /// </summary>
        void SetFishSide()
        {
            for (int i = 0; i < 5; i++)
            {
                Transform extTran = transform.Find("ext" + (i + 1) + "");
                if (extTran == null)
                {
                    break;
                }
                extTran.transform.position = new Vector3(extTran.position.x, extTran.position.y, -0.5f);
            }
        }

        /// <summary>
        /// Passing s = 0 keeps the current speed.
        /// </summary>
        public void Swim(Vector3 from,Vector3 mid,Vector3 end,float delay=0,float s = 0)
		{
			if (s != 0) {
				speed = s;
			}
			StartCoroutine (DoSwim(from,mid,end,delay));
		}
		/// <summary>
		/// The first leg ends in the empty ItweenAnimationMid, so the fish stays. After waiting
		/// delay + 38 seconds it snaps to end and swims 10 units along forward with SetFishPath,
		/// which recycles it on completion.
		/// </summary>
		IEnumerator DoSwimMid(Vector3 from,Vector3 mid,Vector3 end,Vector3 forward,float delay)
		{
			transform.position = from;
			yield return new WaitForSeconds (delay);
			SetFishPathEx (from, mid, end, delay);
            yield return new WaitForSeconds (delay+38);
			transform.position = end;
			Vector3 mid2 = end + forward * 5;
			Vector3 end2 = end + forward * 10;
			SetFishPath (end, mid2, end2, delay);
		}

		/// <summary>
		/// The first leg is 3 units long; at speed 15 that is 3 / 1.5 = 2 s.
		/// </summary>
		public void SwimToMid(Vector3 start,Vector3 forward,float speed = 15)
		{
			this.speed = speed;
			Vector3 mid = start + forward * 1.5f;
			Vector3 end = start + forward * 3;
			StartCoroutine (DoSwimMid(start,mid,end,forward,0));
		}

		/// <summary>
		/// The same sampling and duration as SetFishPath, but completion calls ItweenAnimationMid
		/// and no SetFishSide repeat starts, so the fish is neither recycled nor removed.
		/// </summary>
		void SetFishPathEx(Vector3 s,Vector3 m,Vector3 z,float delay =0) {
			Bezier curve = new Bezier(s, m, Vector3.zero, z);
			for (int j = 0; j < 100; j++) {
				Vector3 pos = curve.GetPointAtTime(j*0.01f);
				vs [j] = pos;
			}
			float d = Vector3.Distance (s, m)+ Vector3.Distance (m, z);
			tweener = transform.DOPath (vs, d/(speed*0.1f)).SetLookAt (-1).SetEase (Ease.Linear).OnComplete(ItweenAnimationMid);
		}

		void ItweenAnimationMid()
		{

		}

		/// <summary>
		/// The fish is placed at from at once, but the path and tween are created only after the
		/// delay.
		/// </summary>
		IEnumerator DoSwim(Vector3 from,Vector3 mid,Vector3 end,float delay)
		{
			transform.position = from;
			yield return new WaitForSeconds (delay);
			SetFishPath (from, mid, end, delay);
		}

		/// <summary>
		/// mid is halfway along a straight 20-unit line; at speed 15 the run takes 20 / 1.5 ≈ 13.3
		/// s.
		/// </summary>
		public void SwimForward(Vector3 start,Vector3 forward,float speed = 15)
		{
			this.speed = speed;
			Vector3 mid = start + forward*10;
			Vector3 end = start  + forward*20;
			StartCoroutine (DoSwim (start, mid, end, 0));
		}

		//	设置鱼的路径
		public void BeginMove()
		{
			// Stopping DoStopMove prevents its 15-second timer from resetting timeScale later.
			// Stopping by name works because StopMove starts it by name.
			if(tweener != null)
			{
				tweener.timeScale = 1;
				this.StopCoroutine ("DoStopMove");
			}
		}

		public void StopMove()
		{
			StartCoroutine ("DoStopMove");
		}

		/// <summary>
		/// Freezes the tween for 15 s, then resumes it. The second null check covers the tweener
		/// being cleared meanwhile.
		/// </summary>
		IEnumerator DoStopMove()
		{
			if (tweener != null) {
				tweener.timeScale = 0;
				yield return new WaitForSeconds (15);
				if (tweener != null) {
					tweener.timeScale = 1;
				}
			}
		}

		/// <summary>
		/// The 20× rate stays until BeginMove or the end of DoStopMove sets timeScale back to 1.
		/// </summary>
		public void AddSpeed( )
		{
			if (tweener != null) {
				tweener.timeScale = 20f;
			}
		}

		void ItweenAnimationEnd()
		{
			// DestroySelf deactivates and pools the object. The fish is then dropped from
			// FishManager's tracking.
			if (gameObject) {
				DestroySelf ();
			}
			FishManager.instance.RemoveFish (this);
		}

		/// <summary>
		/// Only sends a catch request built from the bullet and the chair index. The fish stays
		/// alive until KillFish is called.
		/// </summary>
		public void HitFish(Bullect bul, short i)
		{
			CMD_C_CatchFish cmd = default(CMD_C_CatchFish);
			cmd.bullet_id = bul.bid;
			cmd.bullet_kind = bul.bKind;
            cmd.bullet_mulriple = bul.myConnon.platform.bullet_mulriple;
			cmd.chair_id = i;
			cmd.fish_id = fishId;
			GameLogicTable.Instance.CatchFishReq (cmd);
		}

		public void KillFish()
		{
			// Removing first keeps FishManager from treating the dying fish as live. DOKill(false)
			// kills without completing, so ItweenAnimationEnd does not run a second removal.
			FishManager.instance.RemoveFish (this);
			this.StopCoroutine ("DoStopMove");
			this.transform.DOKill (false);
			animator.Play ("dead");
			StartCoroutine (Dead ());
		}

		IEnumerator Dead()
		{
			yield return new WaitForSeconds (1f);
			DestroySelf ();
		}

        /// <summary>
        /// Returns the world-space unit vector from "obj/heart" to "obj/head"; both children must
        /// exist.
        /// </summary>
        public Vector3 FaceDir()
        {
            Transform h = transform.Find("obj/head");
            Transform he = transform.Find("obj/heart");
            return (h.position - he.position).normalized;
        }

		/// <summary>
		/// Companions are recycled first, then the tint and effectId are reset. The activeSelf
		/// check keeps a second call (for example Dead after ItweenAnimationEnd) from pushing the
		/// same object into the pool twice.
		/// </summary>
		public void DestroySelf()
		{
			// Unity's overloaded null check is true once the object has been destroyed.
			if (gameObject == null) {
				return;
			}
            if (extfish != null)
            {
                for (int i = 0; i < extfish.Count; i++)
                {
                    Fish f = extfish[i];
                    if (f != null)
                    {
                        f.DestroySelf();
                    }
                }
                extfish.Clear();
            }

            Transform tr = transform.Find("obj");
			if (tr != null) {
				SpriteRenderer sReder = tr.GetComponent<SpriteRenderer>();
				if (sReder != null) {
					sReder.color = Color.white;
				}
			}
			effectId = tempEffectId;
			if (gameObject.activeSelf) {
				gameObject.SetActive (false);
				FishFactory.Instance.PushFish (gameObject);
			}
		}
	}
}
