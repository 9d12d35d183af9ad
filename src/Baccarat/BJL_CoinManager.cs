/*
 * Animates betting chips from a spawn point to a bet area on the table with DOTween. A chip object
 * is prepared hidden under the table's chip parent and given its face sprite by chip type. It is
 * then moved in world space, or by converting positions into the chip parent's local space. The
 * player's own chips start at the born point of their chip type in full colour. Other players'
 * chips start at an otherBornPoint and are drawn semi-transparent. Landing points are scattered at
 * random in a box tied to the target area, so stacked chips do not sit exactly on top of each
 * other.
 */
using Baccarat;
using System;
using UnityEngine;
using Tools;
using DG.Tweening;
using EventHandleModel;

namespace Baccarat
{
    public class BJL_CoinManager : MonoBehaviour
    {
        /// <summary>
        /// These are tween durations in seconds passed to DOMove, not speeds: a larger value makes
        /// the chip travel more slowly.
        /// </summary>
        public float otherMoveSpeed;
        public float MoveSpeed;
        private Transform MyChouMaParent;        // 我的筹码父节点
        private Transform BetAreaParent;         // BornPoint_0的父节点
        private Transform otherBetBornParent;    // otherBornPoint 父节点
        /// <summary>
        /// This is an instance field, so the draw order only rises across ChangeSprite calls on
        /// this same component.
        /// </summary>
        private int sortLayer=0;            //筹码的层级
        /// <summary>
        /// These are full widths of the random landing box, and half is applied on each side of the
        /// centre; for example, 100 gives ±50 on x.
        /// </summary>
        private float random_x = 100.0f;    //随机生成的筹码的位置偏移X
        private float random_y = 100.0f;    //随机生成的筹码的位置偏移Y

        public static GameObject getCoinPrefab()
        {
            GameObject chouma_clone = ResourcesLoader.instance.Load("chip").gameObject;
            // The chip starts small and hidden; MoveCoin rescales it to 60 and activates it when
            // it is thrown.
            chouma_clone.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            chouma_clone.transform.SetParent(BJL_GamePlay.Instance.ChipParent);
            chouma_clone.SetActive(false);
            return chouma_clone;
        }

        public void ChangeSprite(int ChouMaType)
        {
            // A type of -1 means no chip, so the sprite and sorting order stay untouched.
            if (ChouMaType == -1)
            {
                return;
            }
            SpriteRenderer spr = this.GetComponent<SpriteRenderer>();
            spr.sortingOrder = sortLayer;
            sortLayer++;
            // Sprites are keyed as "chip" plus the type; for example, type 3 looks up chip3.
            Sprite _spr = ResourceCacheManager.Instance.GetSprite("chip" + ChouMaType);
            spr.sprite = _spr;
        }

        //TargePos 目标区域索引值;ChouMaType 筹码图片类型
        public void MoveCoin(int targePos, GameObject coin, int ChouMaType, bool isSelf = false)
        {
            if (isSelf)//自己下注	
            {
                coin.transform.position = new Vector3(BJL_GamePlay.Instance.myBornPoint[ChouMaType].position.x, BJL_GamePlay.Instance.myBornPoint[ChouMaType].position.y, -0.1f);
                coin.SetActive(true);
                coin.transform.localScale = new Vector3(60, 60, 1);
                Vector3 target;
                float x, y;
                // For an area at (200, 300), x lands in 150..250 and y in 300..350, so the
                // player's own chips settle in the upper half of the box.
                x = UnityEngine.Random.Range((float)BJL_GamePlay.Instance.xiazhuArea[targePos].position.x - random_x / 2.0f, (float)BJL_GamePlay.Instance.xiazhuArea[targePos].position.x + random_x / 2.0f);
                y = UnityEngine.Random.Range((float)BJL_GamePlay.Instance.xiazhuArea[targePos].position.y, (float)BJL_GamePlay.Instance.xiazhuArea[targePos].position.y + random_y / 2.0f);
                target = new Vector3(x, y, -0.1f);
                coin.transform.DOMove(target, MoveSpeed);
            }
            else//其他玩家下注
            {
                coin.transform.position = new Vector3(BJL_GamePlay.Instance.otherBornPoint[UnityEngine.Random.Range(0, 1)].position.x, BJL_GamePlay.Instance.otherBornPoint[UnityEngine.Random.Range(0, 1)].position.y, -0.1f);
                coin.SetActive(true);
                // Alpha 130 of 255 makes other players' chips roughly half transparent.
                coin.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 130);
                Vector3 target;
                float x, y;
                x = UnityEngine.Random.Range((float)BJL_GamePlay.Instance.xiazhuArea[targePos].position.x - random_x / 2.0f, (float)BJL_GamePlay.Instance.xiazhuArea[targePos].position.x + random_x / 2.0f);
                // Other players' chips use the lower half instead: y falls in 250..300 for the
                // same area, keeping them apart from the player's own.
                y = UnityEngine.Random.Range((float)BJL_GamePlay.Instance.xiazhuArea[targePos].position.y - random_y / 2.0f, (float)BJL_GamePlay.Instance.xiazhuArea[targePos].position.y);
                target = new Vector3(x, y, -0.1f);
                coin.transform.DOMove(target, otherMoveSpeed);
            }
        }

        //TargePos 目标区域索引值;ChouMaType 筹码图片类型
        public void MoveCoinByLocalPosition(int targePos, GameObject coin, int ChouMaType, bool isSelf = false)
        {
            // The three parent nodes are looked up again on every call.
            MyChouMaParent = BJL_GamePlay.Instance.transform.Find("DownUI/Chips");
            if (MyChouMaParent == null)
            {
                Debug.LogError("MyChouMaParent 为空！");
            }
            BetAreaParent = BJL_GamePlay.Instance.transform.parent.Find("Desk/DeskTop");
            if (BetAreaParent == null)
            {
                Debug.LogError("BetAreaParent 为空！");
            }
            otherBetBornParent = BJL_GamePlay.Instance.transform.Find("ChipBornPoints");
            if (otherBetBornParent == null)
            {
                Debug.LogError("otherBetBornParent 为空！");
            }

            if (isSelf)//自己下注	
            {
                Vector3 localPos = BJL_GamePlay.Instance.myBornPoint[ChouMaType].localPosition;

                // The born point's localPosition is treated as relative to DownUI/Chips. It is
                // turned into world space, then into the coin parent's local space, so the chip
                // appears at the same spot whatever its own parent is.
                Vector3 worldPos = MyChouMaParent.TransformPoint(localPos);
                Vector3 localPos_2 = coin.transform.parent.transform.InverseTransformPoint(worldPos);
                coin.transform.localPosition = new Vector3(localPos_2.x, localPos_2.y, -0.1f);

                coin.SetActive(true);
                coin.transform.localScale = new Vector3(60, 60, 1);
            }
            else//其他玩家下注
            {
                Vector3 localPos = BJL_GamePlay.Instance.otherBornPoint[UnityEngine.Random.Range(0, 1)].localPosition;
                Vector3 worldPos = otherBetBornParent.TransformPoint(localPos);
                Vector3 localPos_2 = coin.transform.parent.transform.InverseTransformPoint(worldPos);
                coin.transform.localPosition = new Vector3(localPos_2.x, localPos_2.y, -0.1f);

                coin.SetActive(true);
                coin.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 130);
            }


            // The target goes through the same conversion with Desk/DeskTop as its frame. Unlike
            // MoveCoin, both kinds of chip then use the lower half of the scatter box and
            // MoveSpeed.
            Vector3 targeLocalPos = BJL_GamePlay.Instance.xiazhuArea[targePos].localPosition;
            Vector3 target = BetAreaParent.TransformPoint(targeLocalPos);
            Vector3 target_local = coin.transform.parent.transform.InverseTransformPoint(target);
            float x, y;
            x = UnityEngine.Random.Range((float)target_local.x - random_x / 2.0f, (float)target_local.x + random_x / 2.0f);
            y = UnityEngine.Random.Range((float)target_local.y - random_y / 2.0f, (float)target_local.y);
            Vector3 targetLocalPos_new = new Vector3(x, y, -0.1f);
            coin.transform.DOLocalMove(targetLocalPos_new, MoveSpeed);
        }
    }
}
