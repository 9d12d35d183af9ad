/*
 * Drives one cannon: builds and orients it, aims it, spawns bullets and keeps the bullet kind in
 * step with gun type and ion power. Shoot is the firing entry: a broadcast with bIsRobot set goes
 * to RobotShoot, any other broadcast replays the server's shot, and a null fireNode is a local
 * shot that aims (at the locked fish in lock mode) and then runs Fashishoot if money covers the
 * multiple. SetGunType, SetSuperPower and CancleSuperPower all rewrite the shared bullectKind
 * through SetBulType. Angles are degrees on screen and negated radians on the wire, converted with
 * the factor 57.3.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using Tools;

namespace WuKongWithSeaEx
{
    public class Connon : MonoBehaviour
    {

        /// <summary>
        /// Animator on the "bg" child, bound only in GetInstance; PlayGunAnim and SetGunImg depend
        /// on it.
        /// </summary>
        private Animator anim;
        public Transform shootPoint;

        public ShootPlatform platform;
        public AudioClip shootSound;
        /// <summary>
        /// True only for the cannon on the local player's logic seat; it gates lock tracking,
        /// Fashishoot and the shortage prompt.
        /// </summary>
        public bool selfPlayer;
        /// <summary>
        /// Current target. Unity's destroyed-object check makes it test false once the fish object
        /// is destroyed, which DoLookAtFish and Shoot rely on.
        /// </summary>
        [HideInInspector]
        public Fish lockFish;
        [HideInInspector]
        public int gunType;//0 喇叭炮 1 秋刀鱼炮

        public Image lockFishBuff;

        /// <summary>
        /// Normalized direction of the last aim, set by Shoot and RobotShoot.
        /// </summary>
        public Vector3 shootDir;

        /// <summary>
        /// Loads connon_&lt;id&gt; under the platform's cannon list. plat.index is a logic seat;
        /// when it matches the local seat, the cannon is registered as FishGameManager.myConnon and
        /// lock tracking starts.
        /// </summary>
        public static Connon GetInstance(int id, ShootPlatform plat)
        {

            GameObject connonGameObject = ResourcesLoader.instance.Load("connon_" + id, plat.connonList, true);
            connonGameObject.name = "connon_" + id;
            Connon c = connonGameObject.GetComponent<Connon>();
            c.platform = plat;
            c.anim = connonGameObject.transform.Find("bg").GetComponent<Animator>();
            c.selfPlayer = false;
            if (plat.index == GameLogicTable.Instance.myInfo.LogicSeat)
            {
                FishGameManager.instance.myConnon = c;
                c.selfPlayer = true;
            }

            if (c.selfPlayer)
            {
                c.LookAtFish();
            }

            int viewIndex = GameLogicTable.Instance.LogicToViewSeatNoForFish(plat.index);
            // Facing depends on the view mapping. With the view transform, view seats below
            // iViewSeatBase are turned 180 degrees; without it the rule is reversed, so with
            // iViewSeatBase 2, view seat 0 is rotated only when IsViewTran is true.
            if (GameLogicTable.Instance.IsViewTran())
            {
                if (viewIndex < HNSingleton<GameConfig>.Instance.iViewSeatBase)
                {

                    c.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
                }
                else//z轴旋转
                {
                    c.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

                }
            }
            else
            {
                if (viewIndex < HNSingleton<GameConfig>.Instance.iViewSeatBase)
                {

                    c.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

                }
                else
                {
                    c.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
                }
            }




            return c;
        }

        /// <summary>
        /// Replays a robot's shot from its broadcast: the server angle sets the direction and the
        /// multiple picks the gun type. The bullet uses this cannon's bullectKind after SetGunType,
        /// with the server's bullet_kind passed alongside.
        /// </summary>
        void RobotShoot(Vector3 dir, CMD_S_UserFireEvent fireNode)
        {
            shootDir = dir.normalized;
            float angle = Util.instance.GetAngle(dir, Vector3.up, Vector3.right);
            // Replaces the computed angle with the server's, converting negated radians to
            // degrees: 0.5 gives -28.65.
            angle = (57.3f) * (-fireNode.data.angle);
            int tempGunType = platform.GetGunTypeByBullet(fireNode.data.bullet_mulriple);
            SetGunImg(tempGunType);
            SetGunType(tempGunType);
            PlayGunAnim();
            HNAudioManager.Instance.Play(shootSound,false,0.3f);

            Bullect bullect = null;
            Connon connon = this.GetComponent<Connon>();
            int viewIndex = -1;
            // The bullet gets either angle or 180 + angle depending on side. The transformed view
            // poses the barrel with an X rotation of 180 and -angle on both sides; the
            // untransformed view uses a Z rotation of angle.
            if (GameLogicTable.Instance.IsViewTran())
            {
                viewIndex = GameLogicTable.Instance.LogicToViewSeatNoForFish(connon.platform.index);
                if (viewIndex < HNSingleton<GameConfig>.Instance.iViewSeatBase)
                {
                    bullect = Bullect.GetInstance(this, bullectKind, angle, fireNode.data.bullet_id, fireNode.data.bullet_kind);
                    transform.localEulerAngles = new Vector3(180f, 0f, -angle);


                }
                else//z轴旋转
                {
                    bullect = Bullect.GetInstance(this, bullectKind, 180 + angle, fireNode.data.bullet_id, fireNode.data.bullet_kind);
                    transform.localEulerAngles = new Vector3(180f, 0f, -angle);


                }
            }
            else
            {
                // Without the view transform, the platform's logic index is used directly as the
                // index.
                viewIndex = connon.platform.index;
                if (viewIndex < HNSingleton<GameConfig>.Instance.iViewSeatBase)
                {
                    bullect = Bullect.GetInstance(this, bullectKind, 180 + angle, fireNode.data.bullet_id, fireNode.data.bullet_kind);
                    transform.localEulerAngles = new Vector3(0f, 0f, angle);

                }
                else
                {
                    bullect = Bullect.GetInstance(this, bullectKind, angle, fireNode.data.bullet_id, fireNode.data.bullet_kind);
                    transform.localEulerAngles = new Vector3(0f, 0f, angle);

                }
            }
            
            // Looked up by the index chosen above: the view seat when transformed, the logic index
            // otherwise.
            ShootPlatform targetPlatform = FishGameUI.instance.platforms[viewIndex];
            targetPlatform.SetMulitple(fireNode.data.bullet_mulriple);
            // Shows the robot's multiple and deducts it from that platform's money.
            targetPlatform.ReduceAndSyncMoney(fireNode.data.bullet_mulriple);
        }

        public void Shoot(Vector3 dir,CMD_S_UserFireEvent fireNode )
        {
            // Robot shots never reach the lock, money or Fashishoot logic below.
            if (fireNode != null && fireNode.data.bIsRobot != 0)
            {//机器人发射
                RobotShoot(dir, fireNode);
                return;
            }


            shootDir = dir.normalized;

            float angle = Util.instance.GetAngle(dir,Vector3.up,Vector3.right);
            if (fireNode != null)
            {
                // For a server broadcast, the server's angle is used unless a locked fish is
                // found; in that case the barrel re-aims at the fish.
                angle = (57.3f) * (-fireNode.data.angle);
                lockFish = FishManager.instance.GetFishById(fireNode.data.lock_fishid);
                if (lockFish)
                {
                    platform.SetLockedFish(lockFish.kind,lockFish.ex_kind);
                    int viewIndex = -1;
                    if (GameLogicTable.Instance.IsViewTran()) 
                    {
                        viewIndex = GameLogicTable.Instance.LogicToViewSeatNoForFish(GetComponent<Connon>().platform.index);

                    }
                    else
                    {
                        viewIndex = GetComponent<Connon>().platform.index;
                    }
                    Vector3 lockDir = new Vector3(lockFish.transform.position.x, lockFish.transform.position.y, transform.position.z);
                    lockDir = (lockDir - transform.position).normalized;
                    // Lower view seats measure the angle from the down/left axes because that side
                    // is rotated 180 degrees; the others use up/right.
                    if (viewIndex < HNSingleton<GameConfig>.Instance.iViewSeatBase)
                    {
                        angle = Util.instance.GetAngle(lockDir, Vector3.down, Vector3.left);

                    }
                    else
                    {
                        angle = Util.instance.GetAngle(lockDir, Vector3.up, Vector3.right);
                    }
                }
                // Normalizes the server's kind so kinds 1 and 3 render as 2 and 4; the bullet
                // keeps the server's bullet_id.
                int realKind = SetBulType(fireNode.data.bullet_kind);
                int GunType = platform.GetGunTypeByBullet(fireNode.data.bullet_mulriple);
                platform.SetMulitple(fireNode.data.bullet_mulriple);
                SetGunImg(GunType);
                SetGunType(GunType);
                PlayGunAnim();
                HNAudioManager.Instance.Play(shootSound,false,0.3f);


                // 创建子弹
                Bullect bullect = Bullect.GetInstance(this, realKind, angle, fireNode.data.bullet_id, realKind);

                // Deducts the broadcast multiple via ReduceAndSyncMoney, unlike the local path's
                // ReduceMoney in Fashishoot.
                platform.ReduceAndSyncMoney(fireNode.data.bullet_mulriple);
            }

            // Local shot in lock mode: keep the current target or auto-pick one. With none
            // available, the method returns before any shot or money check.
            if (FishManager.instance.lockedFish && fireNode == null)
            {
                if (FishGameManager.instance.myConnon.lockFish == null)
                {
                    FishGameManager.instance.myConnon.lockFish = FishManager.instance.AutoLockFish();

                    if (FishGameManager.instance.myConnon.lockFish == null)
                    {
                        return;
                    }
                    // Reads this.lockFish, which is the field just set when this cannon is
                    // myConnon.
                    platform.SetLockedFish(lockFish.kind,lockFish.ex_kind);
                    platform.checkLockFish();
                }



                Fish fish = FishGameManager.instance.myConnon.lockFish;

                Vector3 targetDir = new Vector3(fish.transform.position.x, fish.transform.position.y, transform.position.z);
                targetDir = (targetDir - transform.position).normalized;
                shootDir = targetDir;
                // Local lock aim always uses the up/right axes whatever the seat. The barrel is
                // not rotated here; DoLookAtFish turns it toward lockFish every 0.1 s.
                angle = Util.instance.GetAngle(targetDir, Vector3.up, Vector3.right);



            }
            else
            {
                Connon connon = this.GetComponent<Connon>();
                int viewIndex = GameLogicTable.Instance.LogicToViewSeatNoForFish(connon.platform.index);
                // Barrel pose per side, mirroring GetInstance: a flipped side uses an X rotation
                // of 180 with -angle, the other a Z rotation of angle alone.
                if (GameLogicTable.Instance.IsViewTran())
                {
                    if (viewIndex < HNSingleton<GameConfig>.Instance.iViewSeatBase)
                    {
                        transform.localEulerAngles = new Vector3(180f, 0f, -angle);

                    }
                    else
                    {
                        transform.localEulerAngles = new Vector3(0f, 0f, angle);
                    }
                }
                else
                {
                    if (viewIndex < HNSingleton<GameConfig>.Instance.iViewSeatBase)
                    {
                        transform.localEulerAngles = new Vector3(0f, 0f, angle);

                    }
                    else
                    {
                        transform.localEulerAngles = new Vector3(180f, 0f, -angle);
                    }
                }
                

            }

            // Runs after both the broadcast and local branches. Only the own cannon fires or shows
            // the shortage prompt, and money equal to the multiple is enough: 100 money with
            // multiple 100 fires.
            long currentMoney = platform.GetCurrentMoney();
            if (selfPlayer && currentMoney >= platform.bullet_mulriple)
            {
                // Started by name, so StopCoroutine("Fashishoot") can stop it and the method name
                // must not change.
                StartCoroutine("Fashishoot", angle);
            }

            if (selfPlayer && currentMoney < platform.bullet_mulriple)
            {
              FishGameUI.instance.ZiDan_Buzu_show();
            }
        }

        /// <summary>
        /// Spawns the local bullet and reports it. The bullet takes the next GameConfig.bulletID,
        /// and its id, kind, multiple and angle go to the server, the angle converted back to
        /// negated radians so 30 degrees is sent as about -0.5236.
        /// </summary>
        IEnumerator Fashishoot(float angle)
        {
            long selfMoney = platform.GetCurrentMoney();

            // Defers the shot until the coroutine resumes on a later frame.
            yield return new WaitForSeconds(0f);
            PlayGunAnim();
            HNAudioManager.Instance.Play(shootSound,false,0.3f);

            HNSingleton<GameConfig>.Instance.bulletID++;
            Bullect bul = Bullect.GetInstance(this, bullectKind, angle,
                                             HNSingleton<GameConfig>.Instance.bulletID, bullectKind);
            if (selfPlayer)
            {//如果自已真实玩家发射
                CMD_C_UserFire shootNode = default(CMD_C_UserFire);

                shootNode.angle = -angle / 57.3f;
                shootNode.bIsRobot = 0;
                shootNode.bullet_id = bul.bid;

                shootNode.bullet_kind = bullectKind;
                shootNode.bullet_mulriple = platform.bullet_mulriple;
                HNSingleton<GameConfig>.Instance.buttelType = bullectKind;
                // lock_fishid stays 0 when nothing is locked, since shootNode starts from default.
                if (lockFish)
                {
                    shootNode.lock_fishid = lockFish.fishId;
                }


              
                // iShopMoney accumulates every multiple spent locally.
                HNSingleton<GameConfig>.Instance.iShopMoney += platform.bullet_mulriple;
                HNSingleton<GameConfig>.Instance.iBulletMulriple = platform.bullet_mulriple;
                GameLogicTable.Instance.ShootRequest(shootNode);
                // Local deduction without sync; the broadcast path uses ReduceAndSyncMoney
                // instead.
                platform.ReduceMoney(platform.bullet_mulriple);
            }
        }


        void PlayGunAnim()
        {
            // Deactivating and reactivating the animator object restarts it before Play; gun types
            // other than 0 and 1 play nothing.
            switch (gunType)
            {
                case 0:
                    if (anim.transform.gameObject.activeSelf)
                    {
                        anim.transform.gameObject.SetActive(false);
                    }
                    anim.transform.gameObject.SetActive(true);
                    anim.Play("gun1");
                    break;
                case 1:
                    if (anim.transform.gameObject.activeSelf)
                    {
                        anim.transform.gameObject.SetActive(false);
                    }
                    anim.transform.gameObject.SetActive(true);
                    anim.Play("gun2");
                    break;
            }
        }


        //设置能力炮
        public void SetSuperPower()
        {
            Debug.LogError("能力炮");
            platform.SetSuperPower(true);
            superpower = true;
            // Normal kinds 2 and 4 become their ion counterparts; a kind that is already ion stays
            // ion after SetBulType.
            if (bullectKind == (int)BulletKind.BULLET_KIND_2_NORMAL)
            {
                bullectKind = (int)BulletKind.BULLET_KIND_2_ION;
            }
            else if (bullectKind == (int)BulletKind.BULLET_KIND_4_NORMAL)
            {
                bullectKind = (int)BulletKind.BULLET_KIND_4_ION;
            }
            bullectKind = SetBulType(bullectKind);
        }

        //取消能力炮
        public void CancleSuperPower()
        {
            // Returns early when ion power is off, so the platform is told to cancel only once.
            if (!superpower)
            {
                return;
            }
            platform.SetSuperPower(false);
            superpower = false;
            if (bullectKind == (int)BulletKind.BULLET_KIND_4_ION)
            {
                bullectKind = (int)BulletKind.BULLET_KIND_4_NORMAL;
            }
            else if (bullectKind == (int)BulletKind.BULLET_KIND_2_ION)
            {
                bullectKind = (int)BulletKind.BULLET_KIND_2_NORMAL;
            }
            bullectKind = SetBulType(bullectKind);
        }

        //设置枪的图片
        public void SetGunImg(int type)
        {

            // Shows the idle pose of the gun's animation; type 2 changes nothing.
            switch (type)
            {
                case 0:
                    if (!anim.transform.gameObject.activeSelf)
                    {
                        anim.transform.gameObject.SetActive(true);
                    }
                    anim.Play("gun1_stop");
                    break;
                case 1:
                    if (!anim.transform.gameObject.activeSelf)
                    {
                        anim.transform.gameObject.SetActive(true);
                    }
                    anim.Play("gun2_stop");
                    break;
                case 2:
                    break;
            }
        }


        //设置子弹类型
        //0 喇叭炮 1 秋刀鱼炮
        public void SetGunType(int type)
        {
            gunType = type;
            // Changing gun keeps ion power: type 0 yields kind 2 and type 1 yields kind 4, each
            // ion if the current kind is either ion, so 4_ION with type 0 becomes 2_ION. Type 2
            // only records gunType and leaves bullectKind unchanged.
            switch (type)
            {
                case 0:
                    int kind = (int)BulletKind.BULLET_KIND_2_NORMAL;
                    if (bullectKind == (int)BulletKind.BULLET_KIND_4_ION)
                    {
                        kind = (int)BulletKind.BULLET_KIND_2_ION;
                    }
                    if (bullectKind == (int)BulletKind.BULLET_KIND_2_ION)
                    {
                        kind = (int)BulletKind.BULLET_KIND_2_ION;
                    }
                    bullectKind = SetBulType(kind);
                    break;
                case 1:
                    kind = (int)BulletKind.BULLET_KIND_4_NORMAL;
                    if (bullectKind == (int)BulletKind.BULLET_KIND_2_ION)
                    {
                        kind = (int)BulletKind.BULLET_KIND_4_ION;
                    }
                    if (bullectKind == (int)BulletKind.BULLET_KIND_4_ION)
                    {
                        kind = (int)BulletKind.BULLET_KIND_4_ION;
                    }
                    bullectKind = SetBulType(kind);
                    break;
                case 2:
                    break;
            }

        }

        /// <summary>
        /// Collapses kinds 1 and 3 onto 2 and 4, keeping normal or ion; any other value returns 0.
        /// </summary>
        int SetBulType(int kind)
        {
            int realKind = 0;
            switch (kind)
            {
                case (int)BulletKind.BULLET_KIND_1_NORMAL:
                case (int)BulletKind.BULLET_KIND_2_NORMAL:
                    realKind = (int)BulletKind.BULLET_KIND_2_NORMAL;
                    break;
                case (int)BulletKind.BULLET_KIND_3_NORMAL:
                case (int)BulletKind.BULLET_KIND_4_NORMAL:
                    realKind = (int)BulletKind.BULLET_KIND_4_NORMAL;
                    break;
                case (int)BulletKind.BULLET_KIND_1_ION:
                case (int)BulletKind.BULLET_KIND_2_ION:
                    realKind = (int)BulletKind.BULLET_KIND_2_ION;
                    break;
                case (int)BulletKind.BULLET_KIND_3_ION:
                case (int)BulletKind.BULLET_KIND_4_ION:
                    realKind = (int)BulletKind.BULLET_KIND_4_ION;
                    break;
            }
            return realKind;
        }

        //是否超能力
        private bool superpower = false;
        /// <summary>
        /// Holds one of the four kinds SetBulType returns; it starts as 2_NORMAL, the bullet for
        /// gun type 0.
        /// </summary>
        int bullectKind = (int)BulletKind.BULLET_KIND_2_NORMAL;
        //一直跟踪鱼
        void LookAtFish()
        {
            // 1.0 秒  0.1 秒
            InvokeRepeating("DoLookAtFish", 1f, 0.1f);
        }

        //执行跟踪鱼
        void DoLookAtFish()
        {
            // Runs every 0.1 s after a 1 s delay, started in GetInstance only for the own cannon.
            // It points the barrel at lockFish and hides the gauge when there is none.
            if (selfPlayer && lockFish)
            {
                Vector3 targetDir = new Vector3(lockFish.transform.position.x, lockFish.transform.position.y, transform.position.z);
                Vector3 dir = (targetDir - transform.position).normalized;
                float angle = Util.instance.GetAngle(dir, Vector3.up, Vector3.right);

                // Always a Z-only rotation measured from the up/right axes, regardless of seat.
                transform.localEulerAngles = new Vector3(0f, 0f, angle);
                lockFishBuff.gameObject.SetActive(true);
                // Distance is measured in the cannon's Z plane and divided by 18. Image.fillAmount
                // clamps to 0..1, so 9 units gives 0.5 and 18 or more a full gauge.
                lockFishBuff.fillAmount = Vector2.Distance(transform.position, targetDir) / 18; 
            }
            else
            {
                lockFishBuff.gameObject.SetActive(false);
            }
        }



    }
}
