/*
 * Drives one platform's cannon: it is spawned per platform, turned to face its seat, and fires
 * through Bullect.GetInstance. Shoot has three paths. A robot fire event goes to RobotShoot. Any
 * other event replays a shot with the event's angle, bullet id and multiple, and deducts money. A
 * null event is a local shot: for the local player with enough money, Fashishoot spawns the bullet
 * and sends a CMD_C_UserFire. Gun type and super power both feed bullectKind, which SetBulType
 * folds into the 2 or 4 variants.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tools;
using UnityEngine.UI;

namespace BelveNia
{
	public class Connon : MonoBehaviour {
		/// <summary>
		/// Kind used for local shots. SetGunType and the super-power methods rewrite it through
		/// SetBulType.
		/// </summary>
		private int bullectKind = (int)BulletKind.BULLET_KIND_2_NORMAL;
		private Animator anim;
		public Transform shootPoint;
		public ShootPlatform platform;
		public AudioClip shootSound;

		public bool selfPlayer = false;
		[HideInInspector]
		public Fish lockFish;
		[HideInInspector]
		public int gunType;
		public Image lockFishBuff;

		public Vector3 shootDir;


		/// <summary>
		/// Lets CancleSuperPower revert only after SetSuperPower has run.
		/// </summary>
		bool isSuperPower = false;
		public static Connon GetInstance(int id, ShootPlatform plat) {

			GameObject connonGameObject = ResourcesLoader.instance.Load("connon_" + id, plat.connonList, true);
			connonGameObject.name = "connon_" + id;
			Connon connon = connonGameObject.GetComponent<Connon>();
			connon.platform = plat;
			connon.anim = connonGameObject.transform.Find("bg").GetComponent<Animator>();
			// Cleared first so that only the cannon on the local logic seat becomes selfPlayer and
			// FishGameManager.myConnon.
			connon.selfPlayer = false;

			if (plat.index == GameLogicTable.Instance.myInfo.LogicSeat) {

				FishGameManager.instance.myConnon = connon;
				connon.selfPlayer = true;
			}

			if (connon.selfPlayer) {
				connon.LookAtFish();
			}

			// With the view transformed, seats below iViewSeatBase get the 180-degree turn;
			// without it, the other seats do.
			int viewSeatNo = GameLogicTable.Instance.LogicToViewSeatNoForFish(plat.index);
			if (GameLogicTable.Instance.IsViewTran())
			{
				if (viewSeatNo < GameConfig.Instance.iViewSeatBase) {
					connon.transform.localEulerAngles = new Vector3(0, 0, 180);
				}
				else
				{
					connon.transform.localEulerAngles = new Vector3(0, 0, 0);
				}
			}
			else
			{
				if (viewSeatNo < GameConfig.Instance.iViewSeatBase)
				{
					connon.transform.localEulerAngles = new Vector3(0, 0, 0);
				}
				else
				{
					connon.transform.localEulerAngles = new Vector3(0, 0, 180);
				}

			}

			return connon;
		}


		/// <summary>
		/// Replays a robot shot. The angle comes only from the event, converted from radians to
		/// degrees with the sign flipped, so 0.5 rad gives -28.65. The bullet uses this cannon's
		/// bullectKind, as set by SetGunType from the event's multiple.
		/// </summary>
		void RobotShoot(Vector3 dir, CMD_S_UserFireEvent fireNode)
		{
            shootDir = dir.normalized;
            float angle = Util.instance.GetAngle(dir, Vector3.up, Vector3.right);
			angle = (float)(57.3f * -fireNode.data.angle);
			int gunType = platform.GetGunTypeByBullet(fireNode.data.bullet_mulriple);
			SetGunImg (gunType);
			SetGunType (gunType);
			PlayGunAnim ();
			HNAudioManager.Instance.Play (shootSound, false, 0.3f);
			Bullect bullect = null;

			//创建子弹
			Connon connon = this.GetComponent<Connon>();
			int viewSeatNo = -1;
			if (GameLogicTable.Instance.IsViewTran())
			{
				viewSeatNo = GameLogicTable.Instance.LogicToViewSeatNoForFish(connon.platform.index);
				if (viewSeatNo < GameConfig.Instance.iViewSeatBase)
				{
					bullect  = Bullect.GetInstance(this, this.bullectKind, (float)angle, fireNode.data.bullet_id, fireNode.data.bullet_kind);
					this.transform.localEulerAngles = new Vector3(180, 0, -angle);
				}
				else
				{
					// For these seat and view cases the bullet angle is turned 180 degrees, while
					// the barrel keeps the unshifted angle.
					bullect = Bullect.GetInstance(this, this.bullectKind, 180+(float)angle, fireNode.data.bullet_id, fireNode.data.bullet_kind);
					this.transform.localEulerAngles = new Vector3(180, 0, -angle);
				}
			}
			else
			{
				// Here viewSeatNo is the logic index. In both branches it then indexes
				// FishGameUI.platforms, and the multiple and money change on the platform found
				// there.
				viewSeatNo = connon.platform.index;
				if (viewSeatNo < GameConfig.Instance.iViewSeatBase)
				{
					bullect  = Bullect.GetInstance(this, this.bullectKind, 180+(float)angle, fireNode.data.bullet_id, fireNode.data.bullet_kind);
					this.transform.localEulerAngles = new Vector3(0, 0, angle);
				}
				else
				{
					bullect = Bullect.GetInstance(this, this.bullectKind, (float)angle, fireNode.data.bullet_id, fireNode.data.bullet_kind);
					this.transform.localEulerAngles = new Vector3(0, 0, angle);
				}
			}

			ShootPlatform plat = FishGameUI.instance.platforms[viewSeatNo];
			plat.SetMulitple (fireNode.data.bullet_mulriple);
			plat.ReduceAndSyncMoney (fireNode.data.bullet_mulriple);
        }

        public void Shoot(Vector3 dir, CMD_S_UserFireEvent fireNode)
        {
			// A non-null event flagged as robot is handled entirely by RobotShoot.
			if (fireNode != null && fireNode.data.bIsRobot != 0)
			{
				RobotShoot (dir, fireNode);
				return;
			}

            shootDir = dir.normalized;
            float angle = Util.instance.GetAngle(dir, Vector3.up, Vector3.right);
			// The event angle is used unless lock_fishid resolves to a live fish. In that case the
			// angle is recomputed from the cannon toward that fish.
			if (fireNode != null) {
				angle = (float)(57.3f * -fireNode.data.angle);

				//锁定鱼
				lockFish = FishManager.instance.GetFishById (fireNode.data.lock_fishid);

				if (lockFish) {
					platform.SetLockedFish (lockFish.kind, lockFish.ex_kind);

					int viewSeatNo = -1;
					if (GameLogicTable.Instance.IsViewTran()) {
						viewSeatNo = GameLogicTable.Instance.LogicToViewSeatNoForFish (this.GetComponent<Connon> ().platform.index);
					} else {
						viewSeatNo = this.GetComponent<Connon> ().platform.index;
					}
					Vector3 vec = new Vector3 (lockFish.transform.position.x, lockFish.transform.position.y, this.transform.position.z);
					vec = (vec - this.transform.position).normalized;
					// Seats below iViewSeatBase measure against down/left and the others against
					// up/right, matching their base rotation.
					if (viewSeatNo < GameConfig.Instance.iViewSeatBase) {
						angle = Util.instance.GetAngle (vec, Vector3.down, Vector3.left);
					} else {
						angle = Util.instance.GetAngle (vec, Vector3.up, Vector3.right);
					}
				}
                // Normalizes the event's kind, so kind 1 or 3 replays as 2 or 4.
                int realKind = SetBulType(fireNode.data.bullet_kind);
                int gunType = platform.GetGunTypeByBullet(fireNode.data.bullet_mulriple);
                platform.SetMulitple(fireNode.data.bullet_mulriple);
                SetGunImg(gunType);
                SetGunType(gunType);
                PlayGunAnim();

                HNAudioManager.Instance.Play(shootSound, false, 0.3f);
                //创建子弹
                Bullect bullect = Bullect.GetInstance(this, realKind, angle, fireNode.data.bullet_id, realKind);
                platform.ReduceAndSyncMoney(fireNode.data.bullet_mulriple);
            }

            // Turns the barrel when no global lock is on or an event is being replayed. Otherwise
            // the else branch aims at the locked fish.
            if (!FishManager.instance.lockedFish || fireNode != null)
			{
				Connon connon = this.GetComponent<Connon>();
				int viewSeatNo = GameLogicTable.Instance.LogicToViewSeatNoForFish(connon.platform.index);
				if (GameLogicTable.Instance.IsViewTran())
				{
					if (viewSeatNo < GameConfig.Instance.iViewSeatBase)
					{
						this.transform.localEulerAngles = new Vector3(180, 0, -angle );
					}
					else
					{
						this.transform.localEulerAngles = new Vector3(0, 0, angle);
					}
				}
				else
				{
					if (viewSeatNo < GameConfig.Instance.iViewSeatBase)
					{
						this.transform.localEulerAngles = new Vector3(0, 0, angle);
					}
					else
					{
						this.transform.localEulerAngles = new Vector3(180,0, -angle);
					}
				}
			}
			else
			{
				// In lock mode with no target, AutoLockFish picks one. If it returns null, the
				// method returns before any bullet or money is spent.
				if (FishGameManager.instance.myConnon.lockFish == null)
				{
					Fish ffish = FishManager.instance.AutoLockFish ();
					FishGameManager.instance.myConnon.lockFish = ffish;
					if (FishGameManager.instance.myConnon.lockFish == null) {
						return;
					}
					lockFish = FishGameManager.instance.myConnon.lockFish;
					platform.SetLockedFish(lockFish.kind, lockFish.ex_kind);
					platform.checkLockFish ();
				}
                Fish fish = FishGameManager.instance.myConnon.lockFish;
                Vector3 vec2 = fish.transform.position;
                // Uses the target's x and y at the cannon's own z, so the direction stays in the
                // 2D plane.
                Vector3 vec = new Vector3(lockFish.transform.position.x, lockFish.transform.position.y, this.transform.position.z);
                vec = (vec - this.transform.position).normalized;
                this.shootDir = vec;
				int viewSeatNo = -1;
				if (GameLogicTable.Instance.IsViewTran())
				{
					viewSeatNo = GameLogicTable.Instance.LogicToViewSeatNoForFish (this.GetComponent<Connon> ().platform.index);
				}
				else
				{
					viewSeatNo = this.GetComponent<Connon> ().platform.index;
				}
                if (viewSeatNo< GameConfig.Instance.iViewSeatBase)
                {
                    angle = Util.instance.GetAngle(this.shootDir, Vector3.down, Vector3.left);
                }
                else
                {
                    angle = Util.instance.GetAngle(this.shootDir, Vector3.up, Vector3.right);
                }
			}
            // Replayed events stop here; only local shots reach the money check.
            if (fireNode != null)
            {
                return;
            }
            long currtMoney = platform.GetCurrentMoney();
            // Money equal to the multiple still fires; anything less shows the shortage prompt
            // instead.
            if (selfPlayer && currtMoney>= platform.bullet_mulriple)
            {
                StartCoroutine("Fashishoot",angle);
            }
            if (selfPlayer && currtMoney < platform.bullet_mulriple)// 如果子弹不足显示键
            {
                FishGameUI.instance.ZiDan_Buzu_show();
            }
        }

        //发射子弹
        IEnumerator Fashishoot(float angle)
        {
            long selfMoney = platform.GetCurrentMoney();
            // The zero wait defers the shot past Shoot to a later frame.
            yield return new WaitForSeconds(0);
            PlayGunAnim();

            HNAudioManager.Instance.Play(shootSound, false, 0.3f);
            // The id comes from a counter shared through GameConfig and is sent as bullet_id.
            GameConfig.Instance.bulletID++;
            Bullect bul = Bullect.GetInstance(this, this.bullectKind, angle, GameConfig.Instance.bulletID, this.bullectKind);
            GameConfig.Instance.isShootOver = false;
            if (selfPlayer)
            {
                //把发射信息放给服务器
                CMD_C_UserFire shootNode;
                shootNode = new CMD_C_UserFire();
                // Converts degrees back to radians with the sign flipped, the inverse of the event
                // decoding: 30 degrees becomes about -0.5236.
                shootNode.angle = (double)(-angle / 57.3f);
                shootNode.bIsRobot = 0;
                shootNode.bullet_id = bul.bid;
                shootNode.bullet_kind = this.bullectKind;
                shootNode.bullet_mulriple = platform.bullet_mulriple;
                GameConfig.Instance.buttelType = this.bullectKind;
                if (lockFish)
                {
                    shootNode.lock_fishid = lockFish.fishId;
                }
                // The multiple is recorded in GameConfig before the request, and local money is
                // reduced right after it is sent.
                GameConfig.Instance.iShopMoney += platform.bullet_mulriple;
                GameConfig.Instance.iBulletMulriple = platform.bullet_mulriple;
                GameLogicTable.Instance.ShootRequest(shootNode);
                platform.ReduceMoney(platform.bullet_mulriple);
            }
        }


		/// <summary>
		/// Deactivating and then reactivating restarts the animator, so each shot replays gun1 or
		/// gun2 from the start. Gun types other than 0 and 1 play nothing.
		/// </summary>
		private void PlayGunAnim()
		{
			switch (gunType) {
			case 0:
				{
					if (anim.transform.gameObject.activeSelf)
					{
						anim.transform.gameObject.SetActive (false);
					}
					anim.transform.gameObject.SetActive (true);
					anim.Play ("gun1");
				}
				break;
			case 1:
				{
					if (anim.transform.gameObject.activeSelf)
					{
						anim.transform.gameObject.SetActive (false);
					}
					anim.transform.gameObject.SetActive (true);
					anim.Play ("gun2");
				}
				break;
			}
		}

		/// <summary>
		/// Swaps a normal kind for its ion counterpart. SetBulType then folds any kind 1 or 3 to 2
		/// or 4, and an unknown kind to 0.
		/// </summary>
		public void SetSuperPower() {
			Debug.LogError ("能力炮");
			platform.SetSuperPower (true);
			isSuperPower = true;
			if (bullectKind == (int)BulletKind.BULLET_KIND_2_NORMAL) {	
				bullectKind = (int)BulletKind.BULLET_KIND_2_ION;
			} else if (bullectKind == (int)BulletKind.BULLET_KIND_4_NORMAL) {
				bullectKind = (int)BulletKind.BULLET_KIND_4_ION;
			}
			bullectKind = SetBulType (bullectKind);

		}

		public void CancleSuperPower() {
			// Without a prior SetSuperPower, the platform and kind are left untouched.
			if (!isSuperPower) {
				return;
			}
			platform.SetSuperPower (false);
			isSuperPower = false;
			if (bullectKind == (int)BulletKind.BULLET_KIND_4_ION) {	
				bullectKind = (int)BulletKind.BULLET_KIND_4_NORMAL;
			} else if (bullectKind == (int)BulletKind.BULLET_KIND_2_ION) {
				bullectKind = (int)BulletKind.BULLET_KIND_2_NORMAL;
			}
			bullectKind = SetBulType (bullectKind);
		}


		/// <summary>
		/// Shows the idle pose for types 0 and 1, activating the animator object if needed. Type 2
		/// changes nothing.
		/// </summary>
		public void SetGunImg(int type)
		{
			switch (type)
			{
			case 0:
				{
					if (!anim.transform.gameObject.activeSelf)
					{
						anim.transform.gameObject.SetActive (true);
					}
					anim.Play ("gun1_stop");
				}
				break;
			case 1:
				{
					if (!anim.transform.gameObject.activeSelf)
					{
						anim.transform.gameObject.SetActive (true);
					}
					anim.Play ("gun2_stop");
				}
				break;
			case 2:
				break;
			}
		}
		/// <summary>
		/// Type 0 picks the 2-kind and type 1 the 4-kind, carrying over ion state: 4_ION with type
		/// 0 becomes 2_ION. Type 2 only records gunType.
		/// </summary>
		public void SetGunType(int type)
		{
			gunType = type;
			switch (type)
			{
			case 0:
				{
					int kind = (int)BulletKind.BULLET_KIND_2_NORMAL;
					if (bullectKind == (int)BulletKind.BULLET_KIND_4_ION)
					{
						kind = (int)BulletKind.BULLET_KIND_2_ION;
					}
					if (bullectKind == (int)BulletKind.BULLET_KIND_2_ION)
					{
						kind = (int)BulletKind.BULLET_KIND_2_ION;
					}
					this.bullectKind = SetBulType (kind);
				}
				break;
			case 1:
				{
					int kind = (int)BulletKind.BULLET_KIND_4_NORMAL;
					if (bullectKind == (int)BulletKind.BULLET_KIND_2_ION)
					{
						kind = (int)BulletKind.BULLET_KIND_4_ION;
					}
					if (bullectKind == (int)BulletKind.BULLET_KIND_4_ION)
					{
						kind = (int)BulletKind.BULLET_KIND_4_ION;
					}
					this.bullectKind = SetBulType (kind);
				}
				break;
			case 2:
				break;
			}
		}

		/// <summary>
		/// Folds kinds 1 and 3 into 2 and 4 for both normal and ion. Any unlisted value returns 0.
		/// </summary>
		int SetBulType(int kind)
		{
			int realKind=0;
			switch (kind) {
			case (int)BulletKind.BULLET_KIND_1_NORMAL:
			case (int)BulletKind.BULLET_KIND_2_NORMAL:
				{
					realKind = (int)BulletKind.BULLET_KIND_2_NORMAL;
				}
				break;
			case (int)BulletKind.BULLET_KIND_3_NORMAL:
			case (int)BulletKind.BULLET_KIND_4_NORMAL:
				{
					realKind = (int)BulletKind.BULLET_KIND_4_NORMAL;
				}
				break;
			case (int)BulletKind.BULLET_KIND_1_ION:
			case (int)BulletKind.BULLET_KIND_2_ION:
				{
					realKind = (int)BulletKind.BULLET_KIND_2_ION;
				}
				break;
			case (int)BulletKind.BULLET_KIND_3_ION:
			case (int)BulletKind.BULLET_KIND_4_ION:
				{
					realKind = (int)BulletKind.BULLET_KIND_4_ION;
				}
				break;
			}
			return realKind;
		}

        private void LookAtFish()
        {
            // Polls DoLookAtFish every 0.1 seconds after a 1-second delay.
            InvokeRepeating("DoLookAtFish", 1, 0.1f);
        }

        private void DoLookAtFish()
        {
            // Turns toward the locked fish using up/right for every seat. The indicator fills by
            // distance over 18, so 9 units gives 0.5.
            if (selfPlayer && lockFish)
            {
                Vector3 fishPos = new Vector3(lockFish.transform.position.x, lockFish.transform.position.y, transform.position.z);
                Vector3 pos = (fishPos - transform.position).normalized;
                float angle = Util.instance.GetAngle(pos, Vector3.up, Vector3.right);
                transform.localEulerAngles = new Vector3(0, 0, angle);
				lockFishBuff.gameObject.SetActive (true);
                lockFishBuff.fillAmount = Vector2.Distance(transform.position, fishPos) / 18.0f;
            }
            else
            {
				lockFishBuff.gameObject.SetActive (false);
            }
        }
    }
}
