using UnityEngine;
using DG.Tweening;

namespace HundredBeef
{
    /// <summary>
    /// 一张3D牌: 牌值高4位为花色(0方片 1梅花 2红桃 3黑桃 4王), 低4位为点数(1-13, 王14/15)
    /// </summary>
    public class Pai : MonoBehaviour
    {
        private Vector3 destPos;
        private byte paiPoint;

        public static int GetPaiHua(byte pai)
        {
            return (pai & 0xF0) >> 4;
        }

        public static int GetPaiPoint(byte pai)
        {
            return pai & 0x0F;
        }

        public void SetDestPos(Vector3 pos)
        {
            destPos = pos;
        }

        public void set_pai_point(byte point)
        {
            paiPoint = point;
        }

        /// <summary>
        /// 牌贴图在图集中的格子: x 点数-1, y 花色
        /// </summary>
        public Vector2 GetPoint()
        {
            return new Vector2(GetPaiPoint(paiPoint) - 1, GetPaiHua(paiPoint));
        }

        /// <summary>
        /// 发牌: 按发牌顺序依次飞到目标位置
        /// </summary>
        public void Show(int pai_25_index, int iArea, int paiIndex)
        {
            transform.DOMove(destPos, 0.3f).SetDelay(pai_25_index * 0.1f);
        }

        /// <summary>
        /// 断线重连: 直接放到目标位置
        /// </summary>
        public void ShowReload(int pai_25_index, int iArea, int paiIndex)
        {
            transform.position = destPos;
        }

        /// <summary>
        /// 翻牌
        /// </summary>
        public void PlayFanPaiAni()
        {
            transform.DOLocalRotate(Vector3.zero, 0.3f);
        }
    }
}
