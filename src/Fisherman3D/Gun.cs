/*
 * A gun on a seat's platform aims, plays firing effects and spawns bullets, either from local
 * input or from fire events sent by the server. Shoot(Vector2) turns the barrel and then, only for
 * the local player's own gun with enough score, spawns a bullet with the next id, sends a
 * CMD_C_UserFire request and deducts the multiple. Shoot(CMD_S_UserFireEvent) replays a received
 * shot and hands robot shots to RobotShoot; both paths then set the platform's multiple, refresh
 * its label and reduce money. SetSuperPower, CancleSuperPower and SetGunType move bullectKind
 * between the normal and ion kinds of the 2 and 4 families through SetBulType.
 */
using UnityEngine;
using Tools;
using UnityEngine.UI;
using DG.Tweening;

namespace Fisherman3D
{
    public class Gun : MonoBehaviour
    {
        /// <summary>
        /// Muzzle; shootPoint and faceDir are both derived from it.
        /// </summary>
        public Transform shootPointTransform;
        /// <summary>
        /// Muzzle position read by RobotShoot.
        /// </summary>
        public Transform shootPointTransform_2;

        public Animator anim;
        /// <summary>
        /// True only when the platform's seat is the local player's logic seat; it gates local
        /// firing in Shoot(Vector2).
        /// </summary>
        private bool self = false;
        public static int minMul = 0;
        public static int maxMul = 0;
        public static int mulStep = 0;

        public Text bulletNumberLable;
        [HideInInspector]
        public GunPlatform plat;
        /// <summary>
        /// Bullet kind sent with local shots; SetBulType maps every value it is given onto 2 or 4,
        /// normal or ion.
        /// </summary>
        private int bullectKind = (int)BulletKind.BULLET_KIND_2_NORMAL;

        public int gunType = 0;//0为普通炮 1是能力炮

        private bool isSuperPower = false;

        public Vector3 faceDir
        {
            get
            {
                // Unit vector from the gun to the muzzle, placed at z 110.
                return (shootPoint(0, 110) - transform.position).normalized;
            }
        }

                                
        public static Gun GetInstance(int id, GunPlatform p)
        {
            // Reuses a Gun already under the platform, or else loads prefab Gun/Gun<id> under
            // p.gunTran. Both paths set self, bind plat, and rotate the gun 180 degrees for seats
            // 0 and 1 and 0 degrees for other seats.
            if (p.GetComponentInChildren<Gun>() != null)
            {
                var gun = p.GetComponentInChildren<Gun>();
                gun.self = false;
                if (p.seat == GameLogicTable.Instance.myInfo.LogicSeat)
                {
                    gun.self = true;
                }
                gun.plat = p;
                if (p.seat < 2)
                {
                    gun.transform.localEulerAngles = new Vector3(0, 0, 180);
                }
                else
                {
                    gun.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                return gun;
            }

            var gunObj = ResourcesLoader.instance.Load("Gun/Gun" + id, p.gunTran);
            
            var scriptGun = gunObj.GetComponent<Gun>();
            scriptGun.self = false;
            if (p.seat == GameLogicTable.Instance.myInfo.LogicSeat)
            {
                scriptGun.self = true;
            }
            
            scriptGun.plat = p;
            if (p.seat < 2)
            {
                scriptGun.transform.localEulerAngles = new Vector3(0, 0, 180);
            }
            else
            {
                scriptGun.transform.localEulerAngles = new Vector3(0, 0, 0);
            }

            return scriptGun;
        }

        //炮埠子的数量刷新
        public void buttetNumberShow()
        {
            // Overflow keeps large multiples on a single line instead of wrapping.
            bulletNumberLable.horizontalOverflow = HorizontalWrapMode.Overflow;
            bulletNumberLable.text = plat.bullet_mulriple.ToString();
        }

        private void RobotShoot(CMD_S_UserFireEvent fireNode, int Seat)
        {
            Vector3 tmpPos = shootPointTransform_2.position;
            tmpPos.z = Bullect.depth;
            Bullect b = null;

            // The server angle is in radians and 57.3 turns it into degrees; seats 0 and 1 use the
            // negated angle, and other seats add 180.
            if (Seat < 2)
            {
                transform.localEulerAngles = new Vector3(0, 0, -fireNode.data.angle * 57.3f);
            }
            else
            {
                transform.localEulerAngles = new Vector3(0, 0, 180 - fireNode.data.angle * 57.3f);
            }
      
            // The direction is normalised here before it is handed to the bullet.
            Vector2 face = new Vector2(fireNode.data.vector_x, fireNode.data.vector_y).normalized;
            b = Bullect.GetInstance(this, fireNode.data.bullet_kind, face, fireNode.data.bullet_id);
           
            GameObject effecObj = ResourcesLoader.instance.Load("Effect/Effect_Shoot_1", UIBase.instance.effectList);
            effecObj.transform.position = shootPoint(1, 0);
            
            anim.Play("Fire");
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(ResourcesLoader.instance.LoadAudio("Music/Shoot"));

            // 刷新子弹数量和减钱
            plat.bullet_mulriple = fireNode.data.bullet_mulriple;
            plat.gun.buttetNumberShow();
            // Money is reduced by the multiple the server sent for this shot.
            plat.ReduceAndSyncMoney(fireNode.data.bullet_mulriple);
        }

        public void Shoot(CMD_S_UserFireEvent fireNode, int Seat)
        {
            //此处为机器人发射
            if (fireNode != null && fireNode.data.bIsRobot != 0)
            {
                RobotShoot(fireNode, Seat);
                return;
            }

            Bullect b = null;
            transform.localEulerAngles = new Vector3(0, 0, -fireNode.data.angle * 57.3f);
            Vector2 face = new Vector2(fireNode.data.vector_x, fireNode.data.vector_y);
            b = Bullect.GetInstance(this, fireNode.data.bullet_kind, face, fireNode.data.bullet_id);

            //点击射击特效
            GameObject effecObj = ResourcesLoader.instance.Load("Effect/Effect_Shoot_1", UIBase.instance.effectList);
            effecObj.transform.position = shootPoint(1, 0);
            
            anim.Play("Fire");
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(ResourcesLoader.instance.LoadAudio("Music/Shoot"));
            int fishId = fireNode.data.lock_fishid;
            // A nonzero lock_fishid makes the bullet home on that fish, and if the fish is found a
            // lock marker is shown at its UI position for the shooter's seat.
            if (fishId != 0)
            {
                b.lockFish = FishManager.instance.GetFishById(fishId);
                if (b.lockFish)
                {
                    Vector3 lockPos = new Vector3(b.lockFish.uiPostion.x, b.lockFish.uiPostion.y, Bullect.depth);
                    LockFish.GetInstance(lockPos, b.lockFish, plat.seat);
                }
            }

            // 刷新子弹数量和减钱
            plat.bullet_mulriple = fireNode.data.bullet_mulriple;
            plat.gun.buttetNumberShow();
            plat.ReduceAndSyncMoney(fireNode.data.bullet_mulriple);
        }



        /// <summary>
        /// 实例化子弹发射子弹
        /// </summary>
        /// <param name="dir">子弹方向</param>
        /// <param name="fromInput">是否输入触发</param>
        public void Shoot(Vector2 dir, bool fromInput = true)
        {
            // The barrel turns toward dir even when no bullet is fired.
            var angle = UtilsTool.GetAngle(dir, Vector3.up, Vector3.right);
            transform.localEulerAngles = new Vector3(0, 0, angle);

            // While auto attack is on, clicks only aim the barrel; only calls with fromInput false
            // fire.
            if (fromInput && GameConfig.Instance.IsAutoAttack) return;
            // Fires only from the local player's gun when the score covers the current multiple;
            // for example, a score of 50 with a multiple of 100 fires nothing.
            if (self && plat.GetScore() >= plat.bullet_mulriple)
            {
                //点击射击特效
                GameObject effecObj = ResourcesLoader.instance.Load("Effect/Effect_Shoot_1", UIBase.instance.effectList);
                effecObj.transform.position = shootPoint(1, 0);

                anim.Play("Fire");
                Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(ResourcesLoader.instance.LoadAudio("Music/Shoot"));
                
                // Pre-incrementing gives a fresh id, and GetInstance writes that same id back to
                // GameConfig.bulletID.
                GameConfig.Instance.bulletID++;
                Bullect b = Bullect.GetInstance(this, bullectKind, dir, GameConfig.Instance.bulletID);
                // The bullet homes on the local player's current lock target if there is one.
                if (LockFish.myLockFish)
                {
                    b.lockFish = FishManager.instance.GetFishById(LockFish.myLockFish.fishId);
                }


                CMD_C_UserFire bullet = default(CMD_C_UserFire);
                bullet.bIsRobot = 0;
                bullet.bullet_id = b.bid;
                bullet.bullet_kind = bullectKind;
                bullet.bullet_mulriple = plat.bullet_mulriple;

                GameConfig.Instance.buttelType = bullectKind;
                bullet.vector_x = dir.x*1.0f;
                bullet.vector_y = dir.y*1.0f;
                // The degree angle is negated and turned into radians; the server-event path
                // multiplies by −57.3 to get it back. Example: a barrel at −45 (aiming up-right)
                // sends 0.785, which is replayed as −45.
                bullet.angle = -angle/57.3f;
                if(LockFish.myLockFish)
                {
                    bullet.lock_fishid = LockFish.myLockFish.fishId;
                }
                GameConfig.Instance.iBulletMulriple = plat.bullet_mulriple;
                GameConfig.Instance.buttelType = bullectKind;
                // The request is sent first, and the local score is then reduced at once by the
                // multiple.
                GameLogicTable.Instance.ShootRequest(bullet);

                plat.ReduceScore(plat.bullet_mulriple);
            }
        }

        /// <summary>
        /// 获取枪口的位置3维坐标
        /// </summary>
        /// <returns></returns>
        public Vector3 shootPoint(int cam = 0, int depth = 110)
        {
            // cam 1 returns the muzzle's raw world position. Otherwise the position goes to screen
            // space and back through the UI camera, and a nonzero depth (110 by default)
            // overwrites z, while depth 0 keeps the round-trip z.
            if (cam == 1)
            {
                return shootPointTransform.position;
            }
            else
            {
                Vector3 pos = UIBase.instance.uiCamera.WorldToScreenPoint(shootPointTransform.position);
                Vector3 worldPos = UIBase.instance.uiCamera.ScreenToWorldPoint(pos);
                if (depth != 0)
                {
                    worldPos.z = depth;
                }
                return worldPos;
            }
        }




        /// <summary>
        /// Switches to an ion kind: 2 normal becomes 2 ion, and any other kind becomes 4 ion.
        /// </summary>
        public void SetSuperPower()
        {
            Debug.LogError("能力炮");
            if (bullectKind == (int)BulletKind.BULLET_KIND_2_NORMAL)
            {
                bullectKind = (int)BulletKind.BULLET_KIND_2_ION;
            }
            else
            {
                bullectKind = (int)BulletKind.BULLET_KIND_4_ION;
            }
            SetBulType(bullectKind);

        }


        /// <summary>
        /// 4 ion goes back to 4 normal; every other kind becomes 2 normal.
        /// </summary>
        public void CancleSuperPower()
        {
            if (bullectKind == (int)BulletKind.BULLET_KIND_4_ION)
            {
                bullectKind = (int)BulletKind.BULLET_KIND_4_NORMAL;
            }
            else
            {

                bullectKind = (int)BulletKind.BULLET_KIND_2_NORMAL;
            }
            SetBulType(bullectKind);
        }

        /// <summary>
        /// Type 0 picks the 2 family and type 1 the 4 family; ion carries over only from the other
        /// family's ion kind. Type 2 records the type and leaves bullectKind unchanged.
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
                        SetBulType(kind);
                    }
                    break;
                case 1:
                    {
                        int kind = (int)BulletKind.BULLET_KIND_4_NORMAL;
                        if (bullectKind == (int)BulletKind.BULLET_KIND_2_ION)
                        {
                            kind = (int)BulletKind.BULLET_KIND_4_ION;
                        }
                        SetBulType(kind);
                    }
                    break;
                case 2:
                    {

                    }
                    break;
            }

        }

        /// <summary>
        /// Folds kind 1 into 2 and kind 3 into 4, for normal and ion alike; kinds not listed leave
        /// bullectKind unchanged.
        /// </summary>
        private void SetBulType(int kind)
        {
            switch (kind)
            {
                case (int)BulletKind.BULLET_KIND_1_NORMAL:
                case (int)BulletKind.BULLET_KIND_2_NORMAL:
                    bullectKind = (int)BulletKind.BULLET_KIND_2_NORMAL;
                    break;
                case (int)BulletKind.BULLET_KIND_3_NORMAL:
                case (int)BulletKind.BULLET_KIND_4_NORMAL:
                    bullectKind = (int)BulletKind.BULLET_KIND_4_NORMAL;
                    break;
                case (int)BulletKind.BULLET_KIND_1_ION:
                case (int)BulletKind.BULLET_KIND_2_ION:
                    bullectKind = (int)BulletKind.BULLET_KIND_2_ION;
                    break;
                case (int)BulletKind.BULLET_KIND_3_ION:
                case (int)BulletKind.BULLET_KIND_4_ION:
                    bullectKind = (int)BulletKind.BULLET_KIND_4_ION;
                    break;
            }

        }
    }
}
