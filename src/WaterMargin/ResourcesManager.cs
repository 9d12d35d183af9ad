/*
 * Holds the game's sprites and audio clips as serialized public fields. Awake sets the static
 * Instance to this component, so the most recently awoken one is used. ImageUIInfo reads NumSprite
 * for its digits, and MarginAudioManager reads the clips.
 */
using UnityEngine;
namespace WaterMargin
{
    public class ResourcesManager : MonoBehaviour
    {
        public static ResourcesManager Instance;
        #region 位图定义
        /// <summary>
        /// 由纯数字图片组成的数字池
        /// 0~9对应的图片
        /// </summary>
        public Sprite[] NumSprite = new Sprite[11];

        /// <summary>
        /// 自动按钮的灰色与默认样式
        /// </summary>
        public Sprite AutoBtnGraySpr;
        public Sprite AutoBtnDefaultSpr;
        #endregion      

        #region 音频资源初始化
        //背景音乐
        [SerializeField]
        public AudioClip backgroundAudioClip;
        //总得分音乐
        [SerializeField]
        public AudioClip winAudioClip;
        //未中奖音乐
        [SerializeField]
        public AudioClip loseAudioClip;
        //大小声数组
        [SerializeField]
        public AudioClip[] bigOrSmallClips;
        //跑灯音乐
        [SerializeField]
        public AudioClip paodengAudioClip;
        //恭喜获得音乐
        [SerializeField]
        public AudioClip getAudioClip;
        //加币音乐
        [SerializeField]
        public AudioClip CoinAudioClip;
        //开始中奖铃铛
        [SerializeField]
        public AudioClip beginWinAudioClip;
        //中奖语音数组
        [SerializeField]
        public AudioClip[] winSecClips;
        #endregion

        private void Awake()
        {
            Instance = this;
        }

    }



}
