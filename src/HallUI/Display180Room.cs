/*
 * Builds a room card from a front panel and two side panels, filling their images with sprites
 * named after the room's NameID and sliding them into place. Awake caches the panels, their child
 * images and the inherited enter-button fields. Start resets the root rect and then parks every
 * piece off its final spot. The show overrides move each piece back by exactly its own width or
 * height, relative to where it sits, so the reset must run before each round of animations. A
 * blurred layer takes the place of the three panels for a preview state.
 */
using System.Collections.Generic;
using DG.Tweening;
using ShareData;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    //立体四面显示
    public class Display180Room : RoomItem
    {
        private RectTransform Left;
        private RectTransform Right;
        private GameObject Blue;
        private RectTransform Ahead;
        private GameObject EnterButtonObj;

        private Image LeftImg;
        private Image RightImg;

        private RectTransform bg;

        /// <summary>
        /// Filled once in Awake from the direct children of Ahead and Blue that carry an Image;
        /// children without one are skipped.
        /// </summary>
        private List<Image> MiddleImg = new List<Image>();
        private List<Image> BlurImg = new List<Image>();

        private void Awake()
        {
            Ahead = this.transform.Find("Ahead").GetComponent<RectTransform>();

            LeftImg = this.transform.Find("Left").GetComponent<Image>();
            Left = LeftImg.rectTransform;

            RightImg = this.transform.Find("Right").GetComponent<Image>();
            Right = RightImg.rectTransform;

            Blue = this.transform.Find("Blue").gameObject;
            EnterButtonObj = this.transform.Find("EnterRoom").gameObject;


            foreach (Transform child in Ahead)
            {
                Image img = child.GetComponent<Image>();
                if(img!=null)
                {
                    MiddleImg.Add(img);
                }
            }

            foreach (Transform child in Blue.transform)
            {
                Image img = child.GetComponent<Image>();
                if (img != null)
                {
                    BlurImg.Add(img);
                }
            }

            // These are fields inherited from RoomItem; if any path is missing under EnterRoom,
            // Find returns null and the next GetComponent call throws.
            EnterButton = EnterButtonObj.transform.Find("Middle/Enter").GetComponent<Image>();
            onSelect = EnterButton.transform.Find("EnterHu").gameObject;
            EnterLimit = EnterButton.transform.Find("LimitGold").GetComponent<Text>();
            RoomName = EnterButton.transform.Find("RoomName").GetComponent<Text>();
        }

        protected override void Start()
        {
            base.Start();

            // Runs before ReSetStartPostionBeforeAnimation, so the start insets are measured
            // against the reset root.
            bg = this.transform as RectTransform;
            UGUITools.ResetRectTransform(bg);

            ReSetStartPostionBeforeAnimation();
        }

        protected override void ResetImage()
        {
            int nameId = (int)info.NameID;
            string bundle = AssetBundleStr.GetRoomBundle(nameId);
            // Sprite names are the numeric id plus a suffix: NameID 12 looks up 12_Middle,
            // 12_Left, 12_Right and 12_Blur in the room's bundle. Every collected middle image
            // gets the same sprite, and so does every blur image.
            var midsprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite(nameId + "_Middle", bundle);
            var leftSprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite(nameId + "_Left", bundle);
            var rightSprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite(nameId + "_Right", bundle);
            var blurSprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite(nameId + "_Blur", bundle);
 
            for(int i=0;i< MiddleImg.Count;i++)
            {
                MiddleImg[i].sprite = midsprite;
            }
 
            for (int i = 0; i < BlurImg.Count; i++)
            {
                BlurImg[i].sprite = blurSprite;
            }

            LeftImg.sprite = leftSprite;
            RightImg.sprite = rightSprite;
        }

        /// <summary>
        /// 进入按钮上移显示
        /// </summary>
        protected override void ShowEnterButtonAnimation()
        {
            var movetween = EnterButtonObj.transform.DOLocalMoveY(0, 1.0f);
            movetween.SetEase(Ease.OutBack);
        }

        /// <summary>
        /// 中间区域向上移动显示
        /// </summary>
        protected override void ShowAheadAnimation()
        {
            // Relative move up by the full height. After the reset the panel's top inset is 1.5
            // times its height, so it ends half a height below the top: height 200 starts 300 down
            // and finishes 100 down.
            Ahead.DOBlendableLocalMoveBy(new Vector3(0, Ahead.sizeDelta.y, 0), 1f).SetEase(Ease.OutBack);
        }

        /// <summary>
        /// 两侧移入
        /// </summary>
        protected override void ShowBothSidesAnimation()
        {
            // Each side starts one full width beyond its parent edge, so moving one width inward
            // leaves it flush with that edge. Because the move is relative, a second call without
            // a reset pushes it another width inward.
            Right.DOBlendableLocalMoveBy(new Vector3(- Right.sizeDelta.x, 0, 0), 0.5f);
            Left.DOBlendableLocalMoveBy(new Vector3(Left.sizeDelta.x, 0, 0), 0.5f);
        }

        /// <summary>
        /// 主要功能是调整立体图往内侧包装移动效果
        /// </summary>
        public override void ReSetStartPostionBeforeAnimation()
        {
            //移动前位置
            EnterButtonObj.transform.localPosition = new Vector3(0, -500, 0);

            //设置宽度为1440
            Ahead.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 1440.0f);

            //顶部偏移为高度的1.5倍
            Ahead.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, Ahead.sizeDelta.y * 1.5f, Ahead.sizeDelta.y);
            // A negative inset places the panel outside the parent: with width 300, Right's near
            // edge sits 300 past the parent's right edge.
            Right.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, -Right.sizeDelta.x, Right.sizeDelta.x);
            Left.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, -Left.sizeDelta.x, Left.sizeDelta.x);
        }
         
        /// <summary>
        /// 显示预览图
        /// </summary>
        protected override void showBlurImage()
        {
            // The three panels and the Blue layer are switched as opposites; ShowNormalImage
            // reverses this.
            this.Ahead.gameObject.SetActive(false);
            this.Left.gameObject.SetActive(false);
            this.Right.gameObject.SetActive(false);
            Blue.SetActive(true);
        }

        protected override void ShowNormalImage()
        {
            this.Ahead.gameObject.SetActive(true);
            this.Left.gameObject.SetActive(true);
            this.Right.gameObject.SetActive(true);
            Blue.SetActive(false);
        }
    }
}
