/*
 * Moves a fired fish-game bullet each frame, toward its locked fish while that fish lives,
 * otherwise along its own up axis. At a screen edge it turns the bullet by twice its angle to an
 * axis picked by edge, seat and view flip, and the local player's bullet drops the fish lock.
 * Bullets come from BulletFactroy through GetInstance and go back through Recycle, so objects are
 * reused rather than destroyed. Hit testing is left to FishManager, called every frame.
 */
using UnityEngine;
using Tools;
namespace EastSeaCatching
{
    /// <summary>
    /// 子弹
    /// </summary>
    public class Bullect : MonoBehaviour
    {
        public int speed = 5;
        public int resId = 1;
        /// <summary>
        /// Recomputed every frame, so a lock gained or lost changes the path at once.
        /// </summary>
        private Vector3 dir;
        public int bid = 0;//子弹id
        public Connon myConnon;//射击的炮台
        /// <summary>
        /// While set and not dead, the bullet steers straight at this fish instead of its own up
        /// axis.
        /// </summary>
        public Fish lockFish;//要锁定的鱼

        /// <summary>
        /// The factory supplies the configured bullet; the id is also stored in
        /// GameConfig.Instance.bulletID, which therefore holds the last id handed out.
        /// </summary>
        public static Bullect GetInstance(Connon connon,int id,float angle, int bullet_id,int realKind)
        {

            Bullect bullect = HNSingleton<BulletFactroy>.Instance.GetBullect(connon, id, angle, bullet_id, realKind);
            GameConfig.Instance.bulletID = bullet_id;
            return bullect;
        }

        public int bKind = 0;
        /// <summary>
        /// Update does nothing until this is true.
        /// </summary>
        public bool shoot = false;
        void Start()
        {
            startPos = transform.position;
        }


        private Vector3 startPos;
        void Update()
        {
            if (shoot)
            {
                // Edges are checked before dir is read, so a turn made here already sets this
                // frame's unlocked direction.
                CheckDestory();
                CheckFish();
                if (lockFish && !lockFish.isDead)
                {
                    dir = (lockFish.transform.position - transform.position).normalized;
                }
                else
                {
                    dir = transform.up;
                }

                try
                {
                    // Moves 10 world units per second in world space; deltaTime keeps the speed
                    // independent of frame rate.
                    transform.Translate(dir * Time.deltaTime * 10, Space.World);
                }
                catch (System.Exception e)
                {
                    UnityEngine.Debug.LogError("子弹移动出现问题");
                    // A bullet whose move throws is returned to the pool.
                    DestroyMyGameObject();
                }

         

            }
        }

        /// <summary>
        /// 检测是否打到鱼
        /// </summary>
        private void CheckFish()
        {
            // FishManager decides each frame whether this bullet hit a fish.
            FishManager.instance.BullectHitReq(this);
        }

        /// <summary>
        /// 检测是否超出边界
        /// </summary>
        private void CheckDestory()
        {
            // A bullet without a cannon is recycled at once.
            if (myConnon == null)
            {
                DestroyMyGameObject();
                return;
            }

            // Screen pixels from the scene camera; the tests below compare against 0 and the
            // screen size.
            Vector3 screenPoint = FishGameUI.instance.sceneCamera.WorldToScreenPoint(transform.position);
            Bullect bul = transform.GetComponent<Bullect>();
          
            // The firing seat as a view seat; which side of iViewSeatBase it falls on, with
            // IsViewTran, flips the reference axis.
            int viewSeat = GameLogicTable.Instance.LogicToViewSeatNoForFish(bul.myConnon.platform.index);
            float dot = 0;
            if (screenPoint.x < 0)
            {
                // Only the local player's bullet releases the lock.
                if (lockFish && myConnon.selfPlayer)
                    FishManager.instance.SetLockFish(null);
                
                if (GameLogicTable.Instance.IsViewTran())
                {
                    if (viewSeat < GameConfig.Instance.iViewSeatBase)
                    {
                        dot = Vector3.Dot(transform.up, -Vector3.up);
                    }
                    else
                    {
                        dot = Vector3.Dot(transform.up, Vector3.up);
                    }
                }
                else
                {
                    if (viewSeat < GameConfig.Instance.iViewSeatBase)
                    {
                        dot = Vector3.Dot(transform.up, Vector3.up);
                    }
                    else
                    {
                        dot = Vector3.Dot(transform.up,-Vector3.up);
                    }
                }
                // Acos of the dot of unit vectors gives 0 to 180 degrees after the
                // radians-to-degrees factor: a dot of 0.5 gives 60, so the bullet turns by -120
                // degrees.
                dot = Mathf.Acos(dot) * 57.29578f;
                transform.Rotate(Vector3.forward, -dot * 2);
            }
            // Each edge is tested on its own, so past a corner two turns can apply in the same
            // frame.
            if (screenPoint.x > Screen.width)
            {
                if (lockFish && myConnon.selfPlayer)
                    FishManager.instance.SetLockFish(null);

                if (GameLogicTable.Instance.IsViewTran())
                {
                    if (viewSeat < GameConfig.Instance.iViewSeatBase)
                    {
                        dot = Vector3.Dot(transform.up, Vector3.up);
                    }
                    else
                    {
                        dot = Vector3.Dot(transform.up, -Vector3.up);
                    }
                }
                else
                {
                    if (viewSeat < GameConfig.Instance.iViewSeatBase)
                    {
                        dot = Vector3.Dot(transform.up, -Vector3.up);
                    }
                    else
                    {
                        dot = Vector3.Dot(transform.up, Vector3.up);
                    }
                }

                dot = Mathf.Acos(dot) * 57.29578f;
                transform.Rotate(Vector3.forward, -dot * 2);
            }

            // Bottom and top edges use the right axis instead of up.
            if (screenPoint.y < 0)
            {
                if (lockFish && myConnon.selfPlayer)
                    FishManager.instance.SetLockFish(null);

                if (GameLogicTable.Instance.IsViewTran())
                {
                    if (viewSeat < GameConfig.Instance.iViewSeatBase)
                    {
                        dot = Vector3.Dot(transform.up, Vector3.right);
                    }
                    else
                    {
                        dot = Vector3.Dot(transform.up, -Vector3.right);
                    }
                }
                else
                {
                    if (viewSeat < GameConfig.Instance.iViewSeatBase)
                    {
                        dot = Vector3.Dot(transform.up, -Vector3.right);
                    }
                    else
                    {
                        dot = Vector3.Dot(transform.up, Vector3.right);
                    }
                }
                dot = Mathf.Acos(dot) * 57.29578f;
                transform.Rotate(Vector3.forward, -dot * 2);
            }
            if (screenPoint.y > Screen.height)
            {
                if (lockFish && myConnon.selfPlayer)
                    FishManager.instance.SetLockFish(null);

                if (GameLogicTable.Instance.IsViewTran())
                {
                    if (viewSeat < GameConfig.Instance.iViewSeatBase)
                    {
                        dot = Vector3.Dot(transform.up, -Vector3.right);
                    }
                    else
                    {
                        dot = Vector3.Dot(transform.up, Vector3.right);
                    }
                }
                else
                {
                    if (viewSeat < GameConfig.Instance.iViewSeatBase)
                    {
                        dot = Vector3.Dot(transform.up, Vector3.right);
                    }
                    else
                    {
                        dot = Vector3.Dot(transform.up, -Vector3.right);
                    }
                }

                dot = Mathf.Acos(dot) * 57.29578f;
                transform.Rotate(Vector3.forward, -dot * 2);
            }

            // Only a bullet over 5000 pixels beyond any edge is recycled.
            if (screenPoint.x < -5000 || screenPoint.x > (Screen.width + 5000) || screenPoint.y < -5000 || screenPoint.y > (Screen.height + 5000))
            {
                DestroyMyGameObject();
            }
        }

        #region 回收

        /// <summary>
        /// Returns the bullet to the factory pool for reuse.
        /// </summary>
        public void DestroyMyGameObject()
        {
            HNSingleton<BulletFactroy>.Instance.Recycle(this);
        }

        #endregion

    }

}
