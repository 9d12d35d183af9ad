/*
 * Keeps one camera path animation running at a time. Each call stops the previous one and plays
 * the entry of pathAnimator at pathID.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace HundredBeef
{
    public class CameraMove_3D : SingletonMono<CameraMove_3D>
    {
        //用于设定配置的3d摄像机路径数量
        [SerializeField]
        private CameraPathBezierAnimator[] pathAnimator;

        //当前玩家的动画路径
        private CameraPathBezierAnimator playAni;

        /// <summary>
        /// 根据路径设定播放动画
        /// </summary>
        /// <param name="pathID">ID的取值为 0~3</param>
        public void CameraMoveByPath(int pathID)
        {
            //先关闭之前摄像机播放的路径
            if (playAni != null)
            {
                playAni.Stop();
            }
            // pathID indexes the array directly, so it must be in range. A null entry leaves
            // playAni null, so no path plays.
            playAni = pathAnimator[pathID];
            if (playAni != null)
            {
                playAni.Play();
            }
        }
    }
}
