/*
 * Holds the reel sprites, digit sprites and sound clips set in the Inspector. spriteCount, which
 * is set to 12 on every enable, is the upper bound the reel scripts use when drawing random
 * indices into SpriteCollection.
 */
using UnityEngine;

namespace XSHZ
{
    public class ImageResources : MonoBehaviour
    {

        [SerializeField]
        public Sprite[] SpriteCollection;   //12个图片没动效的   4种游戏元素（12）金猪、玉如意、如意1、2、3（金色）、如意1、2、3（红色）、聚宝盆、红色福、转、金色福

        public int spriteCount;

        [SerializeField]
        public Sprite[] Numbers;    //10个数字的      赢分的数字

        [SerializeField]
        public Sprite[] SplitSprite;    //总分split的图片

        public Sprite[] freeSpineNumber;


        public AudioClip BigWin;

        public AudioClip LineWin;

        public AudioClip ScatterWin;

        public AudioClip SpinButton;

        public AudioClip TurnFastMusic;

        public AudioClip TurnFastStart;

        public AudioClip TurnMusic;

        public AudioClip TurnStart;

        public AudioClip TurnStop;

        public AudioClip WildWin;

        public AudioClip XiaoChu;

        public AudioClip Zhongyi;

        void OnEnable()
        {
            // This is reset on each enable regardless of SpriteCollection's length, so the array
            // needs at least 12 entries for the random picks to stay in range.
            spriteCount = 12;
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }



    }
}
