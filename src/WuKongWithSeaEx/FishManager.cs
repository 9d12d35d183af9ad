/*
 * Keeps the list of live fish and turns server events into spawns, kills, score updates and
 * effects. Init subscribes the handlers to EventCenter, and ClearData unsubscribes them, so events
 * are handled only between those calls. Bullets call BullectHitReq every frame. A hit recycles the
 * bullet, sends HitFish and shows a net, and a later catch event reaches KillFish, which updates
 * GameConfig scores, the seat's platform, coins and sounds. Seats from the server are logic seats:
 * GameConfig arrays are indexed by them, while FishGameUI.platforms is indexed by the view seat,
 * which is remapped when IsViewTran is true.
 */
using System;
using System.Collections.Generic;
using EventHandleModel;
using DG.Tweening;
using Tools;
using UnityEngine;

namespace WuKongWithSeaEx
{
	public class FishManager
	{
		static FishManager _instance;
		/// <summary>
		/// Created on first access; there is no separate setup beyond calling Init.
		/// </summary>
		public static FishManager instance
		{
			get
			{
				if (_instance == null) {
					_instance = new FishManager();
				}
				return _instance;
			}
		}

		private void AddListener ()
		{
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (DataEventID.CatchFish, KillFishReq);//捕获鱼 单条的时候
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (DataEventID.FishTrace, AddFish);//一般鱼群 
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (DataEventID.FishGroupTrace, FishGroupTrace);//渔圈
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (DataEventID.SweepFish, SweepFish);//闪光弹 炸弹等请求
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (DataEventID.SweepFishRes, SweepFishRes);//闪光弹 炸弹的返回结果
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (DataEventID.UnLockFish, BeginFishMove);//沙丁鱼群 闪电鱼
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (DataEventID.LittleFishArray, AddLittleFishArray);//小鱼队列
		}

		private void RemoveListener ()
		{
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (DataEventID.CatchFish, KillFishReq);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (DataEventID.FishTrace, AddFish);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (DataEventID.FishGroupTrace, FishGroupTrace);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (DataEventID.SweepFish, SweepFish);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (DataEventID.SweepFishRes, SweepFishRes);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (DataEventID.UnLockFish, BeginFishMove);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (DataEventID.LittleFishArray, AddLittleFishArray);
		}

		/// <summary>
		/// killedFishList is indexed by fish kind and counts only the local player's kills; it
		/// holds kinds 0 to 24.
		/// </summary>
		public static int[] fishSpeedConfig = new int[25];
		public int[] killedFishList = new int[25];
		List<Fish> fishList = new List<Fish> ();
		/// <summary>
		/// Gate for CheckLockFish; while false, clicks never pick a lock target.
		/// </summary>
		public bool lockedFish;
		int[] shakes = new int[] { 18, 19, 20, 21, 22, 23 };
		/// <summary>
		/// Fish kinds that play a death sound in KillFish.
		/// </summary>
		int[] soundsId = new int[] { 10, 11, 12, 13, 14, 15, 16, 17 };

		/// <summary>
		/// Null is ignored; duplicates are not checked.
		/// </summary>
		public void AddFish (Fish f)
		{
			if (f != null) {
				fishList.Add (f); 
			}
		}

		/// <summary>
		/// True only if some fish is alive and within the 50-pixel margin of checkFishInScreen;
		/// InputManager uses this to ignore clicks.
		/// </summary>
		public bool HasFish ()
		{
			if (fishList == null || fishList.Count == 0) {
				return false;
			} 

			for (int i = 0; i < fishList.Count; i++) {
				Fish f = fishList [i];

				if (f != null && !f.isDead && checkFishInScreen (f.transform)) {
					return true;
				}
			}
			return false;
		}

		public void SetFastFish ()
		{
			foreach (Fish f in fishList) {
				f.AddSpeed ();
			}
		}

		public void Init ()
		{
			AddListener ();
		}

		/// <summary>
		/// Builds a sweep catch request for the triggering fish, sent only when the event is for
		/// the local player's seat. fishGroupPoint is stored before that seat check, so any seat's
		/// sweep moves the centre later used by FishGroupTrace. Kinds 23 and 24 collect on-screen
		/// fish whose kind equals the trigger's ex_kind. Kind 22 collects every on-screen fish.
		/// </summary>
		private void SweepFish (IEvent eve)
		{
			CMD_S_CatchSweepFishEvent temp = eve as CMD_S_CatchSweepFishEvent;
			CMD_C_CatchSweepFish temp1 = new CMD_C_CatchSweepFish ();
			temp1.Init ();
			Fish fish = this.GetFishById (temp.data.fish_id);
			if (fish == null) {
				return;
			}
			temp1.fish_id = fish.fishId;
			temp1.chair_id = temp.data.chair_id;
			this.fishGroupPoint = fish.transform.position;

			int viewseat;
			if (GameLogicTable.Instance.IsViewTran ()) {
				viewseat = GameLogicTable.Instance.LogicToViewSeatNoForFish (temp1.chair_id);
			} else {
				viewseat = temp1.chair_id;
			}

			ShootPlatform plat = FishGameUI.instance.platforms [viewseat];

			if (temp.data.chair_id != GameLogicTable.Instance.myInfo.LogicSeat) {
				Debug.LogError ("不是自己不处理");
				return;
			}
			//把与炸死的鱼同种类同色的鱼找出来

			foreach (Fish f in this.fishList) {
				if (f.fishId == temp.data.fish_id) {
					int[] fishIds = null;

					if (f.kind == 23) {//闪光弹. 由单鱼转变为全屏鱼爆炸
						fishIds = this.findFishsByKind (f.ex_kind);
					} else if (f.kind == 22) {
						fishIds = this.findFishsByKind (f.kind);
					} else if (f.kind == 24) {
						fishIds = this.findFishsByKind (f.ex_kind);
					}
					HNNetToolKit.Instance.memcpy (temp1.catch_fish_id, fishIds);
					temp1.catch_fish_count = fishIds.Length;
					GameLogicTable.Instance.CatchSweetFishReq (temp1);
				}
			}
		}

		/// <summary>
		/// Only fish within the 50-pixel screen margin qualify. A fishKind of 22 acts as a wildcard
		/// that matches every fish. The triggering fish itself is included when it is on screen and
		/// matches.
		/// </summary>
		private int[] findFishsByKind (int fishKind)
		{
			List<int> fishs = new List<int> ();

			foreach (Fish f in this.fishList) {
				if (this.checkFishInScreen (f.transform)) {
					if (fishKind == 22) {
						fishs.Add (f.fishId);
					} else if (f.kind == fishKind) {
						fishs.Add (f.fishId);
					}
				}

			}
			return fishs.ToArray ();
		}

		/// <summary>
		/// Allows 50 pixels beyond each edge; on a 1920-wide screen, x from -50 to 1970 counts as
		/// on screen.
		/// </summary>
		private bool checkFishInScreen (Transform transform)
		{
			Vector3 v = FishGameUI.instance.sceneCamera.WorldToScreenPoint (transform.position);
			if (v.x < -50)
				return false;
			if (v.x > Screen.width + 50)
				return false;
			if (v.y < -50)
				return false;
			if (v.y > Screen.height + 50)
				return false;
			return true;
		}

		Vector3 fishGroupPoint;
		GameObject guide;

		/// <summary>
		/// Kills the triggering fish with the summed score, then each caught fish with its own
		/// score. Every call passes the same server total as the seat's last score, so the platform
		/// money ends at that total.
		/// </summary>
		private void SweepFishRes (IEvent eve)
		{
			Debug.LogError ("炸鱼结果处理..........");
			CameraShake.Shake (CAMERASHAKEMODE.SHOCKMODE2, Vector3.one, Vector3.zero, 0.1f, 50f, 0f, 0f, false);
			CMD_S_CatchSweepFishResultEvent temp = eve as CMD_S_CatchSweepFishResultEvent;
			int fishId = temp.data.fish_id;
			int seat = temp.data.chair_id;
			long fishScore = temp.data.fish_score_Sum;
			long myScore = temp.data.i64UserFishScore_;
			Fish f = this.GetFishById (fishId);
			KillFish (f, seat, fishScore, myScore);
			HNLogger.Log ("炸鱼或者打死鱼王：score = " + fishScore, null, null);
			for (int i = 0; i < temp.data.catch_fish_count; i++) {
				int s = temp.data.fish_score [i];
				int id = temp.data.catch_fish_id [i];

				Fish fish = GetFishById (id);
				KillFish (fish, seat, s, myScore);
			}
		}

		/// <summary>
		/// Spawns a ring of fish from fishGroupPoint at z 0. The guide object is turned by
		/// 360/count degrees before each fish, and its up axis becomes that fish's heading. With 8
		/// fish the steps are 45 degrees, and the first fish leaves at 45 degrees. With 0 fish the
		/// loop never runs.
		/// </summary>
		private void FishGroupTrace (IEvent eve)
		{
			CMD_S_GroupFishTraceEvent temp = eve as CMD_S_GroupFishTraceEvent;
			Debug.LogError ("渔圈轨迹处理" + temp.data.byIndex);
			if (guide == null) {
				guide = new GameObject ("guide");
			}
			Vector3 v = this.fishGroupPoint;
			v.z = 0;
			guide.transform.position = v;
			guide.transform.localEulerAngles = Vector3.zero;
			float countF = temp.data.fish_count;
			float da = 360 / countF;

			Debug.LogError ("爆出" + countF + "条鱼");
			for (int i = 0; i < temp.data.fish_count; i++) {
				guide.transform.Rotate (Vector3.forward, da);
				int fishId = temp.data.fish_id [i];
				int fishKind = temp.data.fish_kind [i];

				int fish_red_kind = temp.data.fish_red_kind [0];

				Fish f = Fish.GetInstance (fishId, fishKind, v, guide.transform.up, fish_red_kind, 8, null);
				AddFish (f);
			}
		}

		/// <summary>
		/// Only kinds below 25 are spawned here; other kinds in the trace are skipped.
		/// </summary>
		private void AddFish (IEvent eve)
		{
			FishTraceEvent temp = eve as FishTraceEvent;
			for (int i = 0; i < temp.data.Count; i++) {
				int kind = temp.data [i].fish_kind;
				if (kind < 25) {
					AddFishByServerPoint (temp.data [i]);
				}
			}
		}

		private void AddLittleFishArray (IEvent evt)
		{
			FishLittleArrayTraceEvent temp = evt as FishLittleArrayTraceEvent;
			FishLittleArray.instance.LoadPath (temp.data);
		}

		/// <summary>
		/// Mirrors a server point through the centre of a 1400 by 900 space, so (100, 200) becomes
		/// (1300, 700).
		/// </summary>
		public FPoint ViewSeatTranFishPos(FPoint p)
		{
			FPoint temp = new FPoint ();
			temp.x = 1400 - p.x;
			temp.y = 900 - p.y;
			return temp;
		}
		/// <summary>
		/// Uses the first three init_pos points, so a trace needs at least three. Each point is
		/// mirrored when the view is transposed, then converted with Util.TransPos. Each gets the z
		/// of the scene's fish container, or 0 when FishGameScene is absent.
		/// </summary>
		private void AddFishByServerPoint (FishTrace tr)
		{
			FPoint[] points = tr.init_pos;

			float z = 0;
			if (FishGameScene.instance != null) {
				z = FishGameScene.instance.fishList.position.z;
			} else {
				Debug.Log (string.Empty);
			}

			FPoint temp = new FPoint ();
			FPoint p = points[0];
			if (GameLogicTable.Instance.IsViewTran ()) {
				temp = this.ViewSeatTranFishPos (p);
			} else {
				temp = p;
			}
			Vector3 p0 = Util.instance.TransPos (new Vector2 (temp.x, temp.y));
			p0.z = z;
			p = points[1];
			if (GameLogicTable.Instance.IsViewTran ()) {
				temp = this.ViewSeatTranFishPos (p);
			} else {
				temp = p;
			}
			Vector3 p1 = Util.instance.TransPos (new Vector2 (temp.x, temp.y));
			p1.z = z;
			p = points[2];
			if (GameLogicTable.Instance.IsViewTran ()) {
				temp = this.ViewSeatTranFishPos (p);
			} else {
				temp = p;
			}
			Vector3 p2 = Util.instance.TransPos (new Vector2 (temp.x, temp.y));
			p2.z = z;
			Fish f = Fish.GetInstance (tr, p0, p1, p2);
			AddFish (f);
		}

		private void KillFishReq (IEvent e)
		{
			CMD_S_CatchFishEvent temp = e as CMD_S_CatchFishEvent;
			if (temp.data.fish_kind >= 16) {
				Debug.LogError (temp.data.fish_kind);
			}
			Fish f = GetFishById (temp.data.fish_id);
			// bullet_ion of 1 switches the shooting seat's cannon to super power. This is applied
			// even if the fish id is no longer in the list.
			if (temp.data.bullet_ion == 1) {
				int viewseat = -1;
				if (GameLogicTable.Instance.IsViewTran ()) {
					viewseat = GameLogicTable.Instance.LogicToViewSeatNoForFish (temp.data.chair_id);
				} else {
					viewseat = temp.data.chair_id;
				}
				ShootPlatform sp = FishGameUI.instance.platforms [viewseat];
				if (sp != null && sp.connon != null) {
					sp.connon.SetSuperPower ();
				}
			}
			KillFish (f, temp.data.chair_id, temp.data.fish_score, temp.data.i64UserFishScore_);
		}

		private void StopFishMove ()
		{
			foreach (Fish f in fishList) {
				if (f != null) {
					f.StopMove ();
				}
			}
			FishArray.instance.StopMove ();
		}

		/// <summary>
		/// Resumes every tracked fish and the shared FishArray.
		/// </summary>
		private void BeginFishMove (IEvent e)
		{
			foreach (Fish f in fishList) {
				if (f != null) {
					f.BeginMove ();
				}
			}
			FishArray.instance.BeginMove ();
		}

		/// <summary>
		/// isDead is set first, so hitRight and BullectHitReq stop treating the fish as a target
		/// right away. Big-fish audio plays for kinds above 25. Kill counts and
		/// GameConfig.totalCount change only for the local seat. fish.KillFish runs last, after
		/// coins and effects have read the fish's position.
		/// </summary>
		private void KillFish (Fish fish, int seat, long getScore, long lastScore)
		{
			if (fish == null)
				return;
			
			fish.isDead = true;

			if (fish.kind > 25) {
				AudioClip ac = ResourcesLoader.instance.LoadAudioClip ("BigFish");
				HNBehaviourSingleton<HNAudioManager>.Instance.Play (ac, false, 0f);
			}

			if (seat == GameLogicTable.Instance.myInfo.LogicSeat) {
				killedFishList [fish.kind]++;
				HNSingleton<GameConfig>.Instance.totalCount += getScore;
			}

			if (ChekcSounds (fish.kind)) {
				AudioClip ac2 = ResourcesLoader.instance.LoadAudioClip ("fish" + fish.kind + "_" + UnityEngine.Random.Range (1, 3));
				HNBehaviourSingleton<HNAudioManager>.Instance.Play (ac2, false, 0.8f);
			}

			// lastScore is the seat's new total from the server, written as is rather than added.
			HNSingleton<GameConfig>.Instance.fish_score [seat] = lastScore;

			HNSingleton<GameConfig>.Instance.killFishMessage [seat]++;
			int viewseat = -1;
			if (GameLogicTable.Instance.IsViewTran ()) {
				viewseat = GameLogicTable.Instance.LogicToViewSeatNoForFish (seat);
			} else {
				viewseat = seat;
			}
			ShootPlatform platform = FishGameUI.instance.platforms [viewseat];								
			platform.SetMoney(lastScore);
			platform.ShowTip(getScore);

			FishGameUI.instance.initCoins (1, platform, fish.transform.position, getScore, getScore, viewseat, lastScore, fish.fullScreenCoin > 0);

			if (fish.effectId != 0) {
				Effect.GetInstance (fish.effectId, fish.transform.parent, fish.transform.position);
			}
			fish.KillFish ();
		}

		private bool CheckShake (int id)
		{
			for (int i = 0; i < shakes.Length; i++) {
				if (id == shakes [i]) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Linear search that returns the first fish with a matching id, or null.
		/// </summary>
		public Fish GetFishById (int id)
		{
			for (int i = 0; i < fishList.Count; i++) {
				if (fishList [i].fishId == id) {
					return fishList [i];
				}
			}
			return null;
		}

		/// <summary>
		/// Sorts the array in place by ascending z and returns the fish with the smallest z; it
		/// needs a non-empty array.
		/// </summary>
		private Fish SortFish (Fish[] arr)
		{
			for (int i = 0; i < arr.Length; i++) {
				for (int j = i + 1; j < arr.Length; j++) {
					if (arr [i].transform.position.z > arr [j].transform.position.z) {
						Fish tem = arr [i];
						arr [i] = arr [j];
						arr [j] = tem;
					}
				}
			}
			return arr [0];
		}

		/// <summary>
		/// Orders a copy of the list by kind, highest first. It returns the first fish strictly
		/// inside the screen, or null. For kinds [3, 20, 7], the kind 20 fish is checked first.
		/// </summary>
		public Fish AutoLockFish ()
		{
			Fish[] arr = fishList.ToArray ();

			for (int i = 0; i < arr.Length; i++) {
				for (int j = i + 1; j < arr.Length; j++) {
					if (arr [i].kind < arr [j].kind) {
						Fish tem = arr [i];
						arr [i] = arr [j];
						arr [j] = tem;
					}
				}
			}
			for (int i = 0; i < arr.Length; i++) {
				if (arr [i] != null) {
					Vector3 point = FishGameUI.instance.sceneCamera.WorldToScreenPoint (arr [i].transform.position);
					if ((0 < point.x && point.x < Screen.width) && (0 < point.y && point.y < Screen.height)) {
						return arr [i];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Collects every fish whose hit box contains the point, using a minimum half-size of 0.55.
		/// It locks the local cannon onto the one with the smallest z and updates that platform's
		/// locked-fish display.
		/// </summary>
		public bool CheckLockFish (Vector3 hitPoint, ShootPlatform plat)
		{
			if (!lockedFish) {
				return false;
			}
			Vector3 v3 = new Vector3 (hitPoint.x, hitPoint.y, FishGameScene.instance.fishList.position.z);
			List<Fish> fishs = new List<Fish> ();
			for (int i = 0; i < fishList.Count; i++) {
				if (fishList [i].name.Equals ("fish_18")) {
					Debug.Log (string.Empty);
				}
				if (CheckHitFish (fishList [i], hitPoint, 0.55f)) {
					if (fishList [i].name.Contains ("fish_18")) {
						Debug.LogError ("点击到你了！！！！");
					}
					fishs.Add (fishList [i]);
				}
			}

			if (fishs.Count > 0) {
				Fish fi = SortFish (fishs.ToArray ());
				FishGameManager.instance.myConnon.lockFish = fi;
				plat.SetLockedFish (fi.kind, fi.ex_kind);
				FishGameUI.instance.CloseLockTips ();
				return true;
			}
			return false;
		}

		private bool ChekcSounds (int id)
		{
			for (int i = 0; i < soundsId.Length; i++) {
				if (id == soundsId [i]) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Clears the local cannon's lock first when it points at this fish, so the cannon does not
		/// keep a removed fish.
		/// </summary>
		public void RemoveFish (Fish f)
		{
			if (FishGameManager.instance.myConnon.lockFish == f) {
				SetLockFish (null);
			}
			fishList.Remove (f);
		}

		/// <summary>
		/// On-screen fish are sped up and left to swim off, and off-screen fish are destroyed. The
		/// list is emptied in both cases, so the sped-up fish no longer take hits.
		/// </summary>
		public void ClearFish ()
		{
			Debug.LogError ("clearFish");
			foreach (Fish f in fishList) {
				if (f != null) {
					if (checkFishInScreen (f.transform)) {
						f.AddSpeed ();
					} else {
						f.DestroySelf ();
					}
				}
			}
			fishList.Clear ();
		}

		/// <summary>
		/// Also unsubscribes from events; Init must be called again before server events are
		/// handled.
		/// </summary>
		public void ClearData ()
		{
			this.ClearFish ();
			this.RemoveListener ();
			for (int i = 0; i < killedFishList.Length; i++) {
				killedFishList [i] = 0;
			}
		}

		public void SetLockFish (Fish f)
		{
			FishGameManager.instance.myConnon.lockFish = f;
		}
		//打鱼的核心。。
		public void BullectHitReq (Bullect bul)
		{
			if (bul.lockFish && !bul.lockFish.isDead) {
				hitRight (bul.lockFish, bul);
			} else { 
				for (int j = 0; j < instance.fishList.Count; j++) {
					Fish f = instance.fishList [j];
					if (hitRight (f, bul)) {
						break;
					}
				}
			}
		}

		/// <summary>
		/// Tests an axis-aligned box around f.heart in world x and y, ignoring the fish's rotation.
		/// It expects heart to be set. Half-width is half the sprite width minus (left + right
		/// border)/100, raised to at least minDis, plus 0.06; height works the same with a 0.08
		/// pad. For width 3.0 and borders totalling 50, the half-width is 1.5 - 0.5 = 1.0, giving
		/// 1.06. For width 0.8 with no border, the half-width is 0.55 + 0.06 = 0.61.
		/// </summary>
		private bool CheckHitFish (Fish f, Vector3 hitPoint, float minDis)
		{
			if (f == null) {
				return false;
			}

			SpriteRenderer sr = f.sr;
			if (sr == null || sr.sprite == null) {
				return false;
			} 
			float lhRange = (sr.sprite.border.x + sr.sprite.border.z) / 100f;
			float tdRange = (sr.sprite.border.y + sr.sprite.border.w) / 100f;
			float xS = Mathf.Max (sr.sprite.bounds.size.x / 2 - lhRange, minDis) + 0.06f; 
			float yS = Mathf.Max (sr.sprite.bounds.size.y / 2 - tdRange, minDis) + 0.08f; 

			Transform heart = f.heart;
			return Mathf.Abs (heart.position.x - hitPoint.x) <= xS && Mathf.Abs (heart.position.y - hitPoint.y) <= yS;
		}

		private bool hitRight (Fish f, Bullect bul)
		{
			if (f != null && !f.isDead && CheckHitFish (f, bul.transform.position, 0.55f)) {
				// The bullet is recycled before HitFish and the net read it, so those calls use
				// the bullet's fields and position as they stand at recycling.
				bul.DestroyMyGameObject ();
				f.HitFish (bul, (short)bul.myConnon.platform.index);//打死鱼请求
				HNSingleton<NetFactory>.Instance.SetNet (f, bul.transform.position, 3);
				return true;
			}
			return false;
		}

	}
}
