/*
 * Pools bullet objects by resource id. GetBullect first takes a parked bullet of that id out of
 * the pool, and otherwise loads a new prefab through CreateBullet. In both cases ResetBullet then
 * positions, tints, rotates and reactivates the bullet for the given cannon. Recycle is the return
 * path: it parks a bullet in _BulletList and deactivates it, so a pooled bullet is either active
 * in play or waiting in the list. CleanObjects only forgets the parked references and does not
 * destroy their GameObjects.
 */
using UnityEngine;
using System.Collections.Generic;
using Tools;
namespace EastSeaCatching
{
    public class BulletFactroy : HNSingleton<BulletFactroy>
    {

        /// <summary>
        /// Parked, inactive bullets of every resource id share this one list; lookups match on
        /// resId, not on position in the list.
        /// </summary>
        private List<Bullect> _BulletList = new List<Bullect>();
        public BulletFactroy()
        {

        }

        public void CleanObjects()
        {
            _BulletList.Clear();
        }


        public Bullect GetBullect(Connon connon, int id,float angle,int  bullet_id,int realKind)
        {

            // Passing true removes the match from the pool, so the same object cannot be handed
            // out twice until it is recycled again.
            Bullect bullect = QuerryBullet(id,true);
            if (bullect != null)
            {
                ResetBullet(bullect, connon, angle, bullet_id, realKind);
                return bullect;
            }


            bullect = CreateBullet(id);
            ResetBullet(bullect, connon,angle,bullet_id,realKind);

            return bullect;
        }


        private void ResetBullet(Bullect target, Connon connon,float angle,int bullet_id,int realKind)
        {

            GameObject targetgo = target.gameObject;
            Bullect bullect = target;

            // Bullets fired from any seat other than the local player's logic seat are drawn gray;
            // the local player's own bullets are white.
            if (connon.platform.index != GameLogicTable.Instance.myInfo.LogicSeat)
            {
                targetgo.GetComponent<SpriteRenderer>().color = Color.gray;

            }
            else
            {
                targetgo.GetComponent<SpriteRenderer>().color = Color.white;
            }
            // x and y come from the cannon's muzzle, but z is taken from the fish layer so bullets
            // sit at the same depth as the fish.
            targetgo.transform.position = new Vector3(connon.shootPoint.position.x, connon.shootPoint.position.y, FishGameScene.instance.fishList.transform.position.z);
            bullect.shoot = true;

            bullect.myConnon = connon;

            int viewIndex = GameLogicTable.Instance.LogicToViewSeatNoForFish(connon.platform.index);
            // Same orientation split as the cannon: one half of the view seats gets an X flip with
            // a negated angle, the other gets the plain angle, and IsViewTran() swaps the halves.
            // Example: angle 30 on a flipped seat gives euler (180, 0, -30).
            if (GameLogicTable.Instance.IsViewTran())
            {
                if (viewIndex < HNSingleton<GameConfig>.Instance.iViewSeatBase)
                {
                    bullect.transform.localEulerAngles = new Vector3(180f, 0f, -angle);
                }
                else//z轴旋转
                {
                    bullect.transform.localEulerAngles = new Vector3(0f, 0f, angle);

                }
            }
            else
            {
                if (viewIndex < HNSingleton<GameConfig>.Instance.iViewSeatBase)
                {
                    bullect.transform.localEulerAngles = new Vector3(0f, 0f, angle);

                }
                else
                {
                    bullect.transform.localEulerAngles = new Vector3(180f, 0f, -angle);
                }
            }
            
            // Unity's bool conversion treats a destroyed fish as false, so a stale reference
            // becomes null instead of being copied.
            if (connon.lockFish)
            {

                bullect.lockFish = connon.lockFish;
            }
            else
            {
                bullect.lockFish = null;
            }

            bullect.bid = bullet_id;
            bullect.bKind = realKind;
            targetgo.SetActive(true);
        }



        public Bullect CreateBullet(int id)
        {
            // The resource name and resId use the same id, which is what QuerryBullet later
            // matches on.
            GameObject bulletGameObject = ResourcesLoader.instance.Load("bullet_" + id, FishGameScene.instance.bulletList, true);
            bulletGameObject.name = "bullet_" + id;
            Bullect bullet = bulletGameObject.GetComponent<Bullect>();
            bullet.resId = id;
            return bullet;

        }

        public void Recycle(Bullect bullet)
        {
            // Nothing checks whether the bullet is already parked; each call adds one entry.
            _BulletList.Add(bullet);
            bullet.gameObject.SetActive(false);

        }

        public Bullect QuerryBullet(int id, bool bRemove)
        {

            int count = _BulletList.Count;
            int i = 0;
            Bullect result = null;
            for (i = 0; i < count; ++i)
            {
                // Linear scan that returns the first bullet whose resId equals id; with no match
                // the result stays null and the list is unchanged.
                if (_BulletList[i].resId == id)
                {
                    result = _BulletList[i];

                    if (bRemove)
                        _BulletList.RemoveAt(i);
                    break;
                }


            }
            return result;
        }



    }
}
