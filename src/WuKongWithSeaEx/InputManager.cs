/*
 * Creates itself on first access on a new GameObject. Init polls every 0.1 seconds until the local
 * player's info exists, then caches the logic seat and view seat. In Update, holding the left
 * button away from UI does one of two things. In auto-attack mode it selects a fish to lock;
 * otherwise it requests shots, limited by shootSpeed. F1 speeds up all fish.
 */
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.EventSystems;

namespace WuKongWithSeaEx
{
	public class InputManager : MonoBehaviour
	{
		static InputManager _instance;
		public static InputManager instance {
			get {
				if (_instance == null) {
					_instance = new GameObject ("InputManager").AddComponent<InputManager> ();
				}
				return _instance;			
			}
		}



		int mySeat;
		int viewSeat;
		/// <summary>
		/// Minimum seconds between manual shots.
		/// </summary>
		public float shootSpeed = 0.3f;

		public void Init ()
		{
			InvokeRepeating ("TryToGetMyInfo", 0.01f, 0.1f);
		}


		int waitCount = 0;
		float t = 0;
		float time;
		/// <summary>
		/// Gives up on the 51st failed poll, about five seconds after Init, and sends the game back
		/// to the room.
		/// </summary>
		private void TryToGetMyInfo ()
		{
			if (GameLogicTable.Instance.myInfo != null) {
				this.mySeat = GameLogicTable.Instance.myInfo.LogicSeat;
				this.viewSeat = this.mySeat;
				if (GameLogicTable.Instance.IsViewTran ()) {
					this.viewSeat = GameLogicTable.Instance.LogicToViewSeatNoForFish (this.viewSeat);
				}
				waitCount = 0;
				this.CancelInvoke ("TryToGetMyInfo");
			} else {
				waitCount++;
				if (waitCount > 50) {
					waitCount = 0;
					HNLogger.LogError ("等待玩家自己的数据超时", null);
					FishGameManager.instance.QuickGame (BLMGameRunState.InRoom);
				}
			}
		}

		/// <summary>
		/// Any UI raycast result at the mouse position counts as being over UI, which blocks
		/// shooting.
		/// </summary>
		bool IsPointerOverUIObject ()
		{  
			PointerEventData eventDataCurrentPosition = new PointerEventData (EventSystem.current);
			eventDataCurrentPosition.position = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);  
			List<RaycastResult> results = new List<RaycastResult> ();  
			EventSystem.current.RaycastAll (eventDataCurrentPosition, results);  
			return results.Count > 0;
		}  

		private void Update ()
		{
			if (Input.GetMouseButton (0)) {
				if (IsPointerOverUIObject ()) {
					return;
				}

				// Clicks do nothing while no live fish is on screen.
				if (!FishManager.instance.HasFish ()) {
					if (PopMessageView.Instance != null && PopMessageView.Instance.isShowing) {
						PopMessageView.Instance.ShowPopMessage ("鱼儿还没出来，别着急！");
					}
					return;
				}
				if (HNSingleton<GameConfig>.Instance.IsAutoAttack) {
					ShootPlatform plat = FishGameUI.instance.platforms [viewSeat];				
					Vector3 ve = Vector3.zero;

					RaycastHit r;
					Ray ray = FishGameUI.instance.sceneCamera.ScreenPointToRay (Input.mousePosition);				
					// The hit needs a collider under the pointer; the hit point's z is replaced
					// with the cannon's z before the lock test.
					Physics.Raycast (ray, out r);
					if (r.transform == null) {
						return;
					}
					Vector3 or = r.point;
					or.z = plat.connon.transform.position.z;
					ve = or - plat.connon.transform.position;
					ve = ve.normalized;

					FishManager.instance.CheckLockFish (or,plat);		
				} else if (Time.timeSinceLevelLoad - t > shootSpeed) {
					FishGameManager.instance.ShootRequest(this.mySeat,null);
					t = Time.timeSinceLevelLoad; 
				}
			}

			if (Input.GetKeyUp (KeyCode.F1)) {
				FishManager.instance.SetFastFish ();
			}

		}
	}
}
