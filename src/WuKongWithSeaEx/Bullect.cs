/*
 * A pooled bullet that, once shoot is set, moves each frame in Update. It heads toward its locked
 * fish's heart (or the fish's position), or along its own up axis when no live fish is locked.
 * Each frame it first runs CheckDestory, which may recycle it and end the frame. It then asks
 * FishManager.BullectHitReq to test for hits, and only then moves. Bullets are handed out by
 * BulletFactroy through GetInstance and returned to it by DestroyMyGameObject, so the factory owns
 * their lifetime.
 */
using System;
using DG.Tweening;
using Tools;
using UnityEngine;

namespace WuKongWithSeaEx
{
	public class Bullect : MonoBehaviour
	{
		public int speed = 5;
		/// <summary>
		/// Owning cannon; a null value makes CheckDestory recycle the bullet on the next frame.
		/// </summary>
		public Connon myConnon;
		private Vector3 dir;
		public int bid; 
		/// <summary>
		/// Target the bullet steers toward and the only fish BullectHitReq tests while it is alive.
		/// </summary>
		public Fish lockFish;
		public int bKind;
		public int resId;
		/// <summary>
		/// Nothing moves or hits until this is true.
		/// </summary>
		public bool shoot;
		/// <summary>
		/// Besides fetching a bullet from the factory, records bullet_id in GameConfig.bulletID as
		/// the most recently issued bullet id.
		/// </summary>
		public static Bullect GetInstance (Connon connon, int id, float angle, int bullet_id, int realKind)
		{
			Bullect bul=null;
			bul = (HNSingleton<BulletFactroy>.Instance).GetBullect(connon, id, angle, bullet_id, realKind);
			HNSingleton<GameConfig>.Instance.bulletID = bullet_id;
			return bul;
		}

		private Vector3 startPos;

		void Start ()
		{
			this.startPos = this.transform.position;
		}
		void Update ()
		{
			if (shoot) {
				if (!this.CheckDestory ()) {					
					return;
				}

				this.CheckFish();

				if (lockFish && !lockFish.isDead) {
					Vector3 point = lockFish.transform.position;
					
					if(lockFish.heart != null)
					{
						point = lockFish.heart.position;
					}
					
					// Re-aimed every frame, so the bullet curves after a moving fish instead of
					// flying straight.
					dir = (point - transform.position).normalized;

				} else { 
					dir = transform.up;
				}

				try
				{
					// Speed comes from GameConfig.iShotSpeed, not from the speed field.
					this.transform.Translate (dir * Time.deltaTime * HNSingleton<GameConfig>.Instance.iShotSpeed, Space.World);

				}
				catch(Exception ex)
				{
					Debug.LogError("子弹移动出现问题222222222222222");
					// A bullet whose move throws is recycled rather than left in the scene.
					DestroyMyGameObject();
				}			
			}
		}

		private void CheckFish ()
		{
			FishManager.instance.BullectHitReq (this);
		}

		public void DestroyMyGameObject ()
		{
			HNSingleton<BulletFactroy>.Instance.Recycle (this);
		}

		/// <summary>
		/// Returns false when the bullet was recycled, so Update must stop using it. Each screen
		/// edge the bullet is past reflects its heading. The angle between up and a reference axis
		/// is found with acos of their dot product, and the bullet turns by minus twice that angle
		/// around z. For example, a dot of 0.5 gives 60 degrees and a turn of -120 degrees. The
		/// sign of the reference axis flips with IsViewTran and with whether the view seat is below
		/// iViewSeatBase.
		/// </summary>
		private bool CheckDestory ()
		{
			if (myConnon == null) {				
				DestroyMyGameObject();
				return false;
			}

			Vector3 v = FishGameUI.instance.sceneCamera.WorldToScreenPoint (transform.position);
			Bullect bul = this.transform.GetComponent<Bullect> ();
			float dotValue = 0f;
			int viewseat = GameLogicTable.Instance.LogicToViewSeatNoForFish (bul.myConnon.platform.index);
			
			if (v.x < 0) { 
				// Leaving the screen releases the local player's lock, so the bullet does not bend
				// back toward the fish.
				if (lockFish && myConnon.selfPlayer) {
					FishManager.instance.SetLockFish (null);
				}
				if (GameLogicTable.Instance.IsViewTran ()) {
					if (viewseat < HNSingleton<GameConfig>.Instance.iViewSeatBase) {
						dotValue = Vector3.Dot (transform.up, -Vector3.up);
					} else {
						dotValue = Vector3.Dot (transform.up, Vector3.up);
					}
				} else {
					if (viewseat < HNSingleton<GameConfig>.Instance.iViewSeatBase) {
						dotValue = Vector3.Dot (transform.up, Vector3.up);
					} else {
						dotValue = Vector3.Dot (transform.up, -Vector3.up);
					}
				}
				dotValue = Mathf.Acos (dotValue) * Mathf.Rad2Deg;
				transform.Rotate (Vector3.forward, -dotValue * 2);
				       
			}
			if (v.x > Screen.width) { 
				if (lockFish && myConnon.selfPlayer) {
					FishManager.instance.SetLockFish (null);
				}
				if (GameLogicTable.Instance.IsViewTran ()) {
					if (viewseat < HNSingleton<GameConfig>.Instance.iViewSeatBase) {
						dotValue = Vector3.Dot (transform.up, Vector3.up);
					} else {
						dotValue = Vector3.Dot (transform.up, -Vector3.up);
					}
				} else {
					if (viewseat < HNSingleton<GameConfig>.Instance.iViewSeatBase) {
						dotValue = Vector3.Dot (transform.up, -Vector3.up);
					} else {
						dotValue = Vector3.Dot (transform.up, Vector3.up);
					}
				}
				dotValue = Mathf.Acos (dotValue) * Mathf.Rad2Deg;
				transform.Rotate (Vector3.forward, -dotValue * 2);
				      
			}
			if (v.y < 0) {	
				if (lockFish && myConnon.selfPlayer) {
					FishManager.instance.SetLockFish (null);
				}
				if (GameLogicTable.Instance.IsViewTran ()) {
					if (viewseat < HNSingleton<GameConfig>.Instance.iViewSeatBase) {
						dotValue = Vector3.Dot (transform.up, Vector3.right);
					} else {
						dotValue = Vector3.Dot (transform.up, -Vector3.right);
					}
				} else {
					if (viewseat < HNSingleton<GameConfig>.Instance.iViewSeatBase) {
						dotValue = Vector3.Dot (transform.up, -Vector3.right);
					} else {
						dotValue = Vector3.Dot (transform.up, Vector3.right);
					}
				}
				dotValue = Mathf.Acos (dotValue) * Mathf.Rad2Deg;
				transform.Rotate (Vector3.forward, -dotValue * 2);
				        
			}
			if (v.y > Screen.height) {
				if (lockFish && myConnon.selfPlayer) {
					FishManager.instance.SetLockFish (null);
				}
				if (GameLogicTable.Instance.IsViewTran ()) {
					if (viewseat < HNSingleton<GameConfig>.Instance.iViewSeatBase) {
						dotValue = Vector3.Dot (transform.up, -Vector3.right);
					} else {
						dotValue = Vector3.Dot (transform.up, Vector3.right);
					}
				} else {
					if (viewseat < HNSingleton<GameConfig>.Instance.iViewSeatBase) {
						dotValue = Vector3.Dot (transform.up, Vector3.right);
					} else {
						dotValue = Vector3.Dot (transform.up, -Vector3.right);
					}
				}
				dotValue = Mathf.Acos (dotValue) * Mathf.Rad2Deg;
				transform.Rotate (Vector3.forward, -dotValue * 2);
			}

			// Recycling happens only once the bullet is more than 1000 pixels past any screen
			// edge.
			if (v.x < -1000 || v.x > Screen.width + 1000 || v.y < -1000 || v.y > Screen.height + 1000) {
				DestroyMyGameObject ();
				return false;
			}
			return true;
		}
	}
}
