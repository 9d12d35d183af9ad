/*
 * Pools bullet objects by resource id. GetBullect first takes a recycled bullet whose resId
 * matches and loads a new "bullet_<id>" prefab only when none is found. Either way, ResetBullet
 * re-arms it from the firing cannon. Recycle hides a bullet and queues it, so pooled bullets stay
 * inactive until ResetBullet reactivates them.
 */
using System.Collections.Generic;
using UnityEngine;
using Tools;
using DG.Tweening;
using UnityEngine.UI;

namespace BelveNia
{
    public class BulletFactroy : HNSingleton<BulletFactroy>
    {
        //回收的子弹
        List<Bullect> _BulletList = new List<Bullect>();

        public BulletFactroy()
        {

        }

        //清理缓冲池里所有子弹
        public void CleanObjects()
        {
            // Only drops the references held here; this method does not destroy the pooled
            // GameObjects.
            _BulletList.Clear();
        }
        public Bullect GetBullect(Connon connon, int id, float angle, int bullet_id, int realKind)
        {
            // Passing true removes the match from the pool, so the same bullet is not handed out
            // twice.
            Bullect target = QuerryBullet(id, true);
            if (target != null)  //是否找到
            {
                ResetBullet(target, connon, angle, bullet_id, realKind);
                return target;
            }
            target = CreateBullet(id);
            ResetBullet(target, connon, angle, bullet_id, realKind);
            return target;
        }
        private void ResetBullet(Bullect target, Connon connon, float angle, int bullet_id,int realKind)
        {
			GameObject targetgo = target.gameObject;
			Bullect bullect = target;
			// Both branches set the color because a reused bullet would otherwise keep its
			// previous owner's tint: gray for other seats, white for the local logic seat.
			if (connon.platform.index != GameLogicTable.Instance.myInfo.LogicSeat)
			{
				targetgo.GetComponent<SpriteRenderer> ().color = Color.gray;
			}
			else
			{
				targetgo.GetComponent<SpriteRenderer> ().color = Color.white;
			}
            // Takes x and y from the muzzle and z from the fish container, so bullets share the
            // fish depth.
            targetgo.transform.position = new Vector3(connon.shootPoint.position.x, connon.shootPoint.position.y, FishGameScene.instance.fishList.position.z);

            bullect.shoot = true;
            bullect.myConnon = connon;

            // Flipping 180 about x and negating z mirrors the sprite. For example, angle 30
            // becomes (180,0,-30) for the mirrored seat group.
            int viewSeatNo = GameLogicTable.Instance.LogicToViewSeatNoForFish(connon.platform.index);
			if (GameLogicTable.Instance.IsViewTran())
			{
				if (viewSeatNo < GameConfig.Instance.iViewSeatBase)
				{
					bullect.transform.localEulerAngles = new Vector3(180, 0, -angle);
				}
				else
				{
					bullect.transform.localEulerAngles = new Vector3(0, 0, angle);
				}
			}
			else
			{
					if (viewSeatNo < GameConfig.Instance.iViewSeatBase)
					{
						bullect.transform.localEulerAngles = new Vector3(0, 0, angle);
					}
					else
					{
						bullect.transform.localEulerAngles = new Vector3(180, 0, -angle);
					}
			}
            
            // Clears any lock target left from the bullet's previous use when the cannon has none.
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
            // Activated last, after owner, angle, ids and lock are set.
            targetgo.SetActive(true);
        }
        public Bullect CreateBullet(int id)
        {
            GameObject bulletGameObject = ResourcesLoader.instance.Load("bullet_" + id, FishGameScene.instance.bulletList, true);
			bulletGameObject.name = "bullet_" + id;

			Bullect target = bulletGameObject.GetComponent<Bullect>();

            target.resId = id;

            return target;
        }


        //子弹回收
        public void Recycle(Bullect bullet)
        {
            _BulletList.Add(bullet);
            bullet.gameObject.SetActive(false);
        }
        //通过id查看是否缓冲池里有该种子弹
        public Bullect QuerryBullet(int id, bool bRemove)
        {
            // Returns the first bullet with a matching resId, or null when the pool is empty or
            // has no match. The loop breaks right after RemoveAt, so shifted indices are never
            // read.
            int count = _BulletList.Count;
            int index = 0;
            Bullect result = null;
            for (index = 0; index < count; index++)
            {
                if (_BulletList[index].resId == id)
                {
                    result = _BulletList[index];
                    if (bRemove)
                        _BulletList.RemoveAt(index);
                    break;
                }
            }
            return result;
        }

    }
}
