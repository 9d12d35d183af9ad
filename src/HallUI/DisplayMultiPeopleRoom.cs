/*
 * Builds a room card from a front panel, two side panels and a blurred preview layer, using
 * sprites already held by the RoomItem base. Awake caches these objects and the inherited
 * enter-button fields. The reset override puts each piece at a fixed offset, and the show
 * overrides tween them to a local position of zero. Because both the start points and the targets
 * are absolute, the animations can be replayed after any reset without drifting.
 */
using System.Collections.Generic;
using DG.Tweening;
using ShareData;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    //四面显示
    public class DisplayMultiPeopleRoom : RoomItem
    {
        private GameObject Left;
        private GameObject Right;
        private GameObject Blue;
        private GameObject Ahead;
        private GameObject EnterButtonObj;

        private Image LeftImg;
        private Image RightImg;

        private List<Image> MiddleImg = new List<Image>();
        private List<Image> BlurImg = new List<Image>();

        private void Awake()
        {
            Ahead = this.transform.Find("Ahead").gameObject;
            Left = this.transform.Find("Left").gameObject;
            // The side images sit on lowercase child objects under Left and Right; the parent
            // objects are the ones that get moved and toggled.
            LeftImg = Left.transform.Find("left").GetComponent<Image>();
            Right = this.transform.Find("Right").gameObject;
            RightImg = Right.transform.Find("right").GetComponent<Image>();
            Blue = this.transform.Find("Blue").gameObject;
            EnterButtonObj = this.transform.Find("EnterRoom").gameObject;

       
            foreach (Transform child in Ahead.transform)
            {
                Image img = child.GetComponent<Image>();
                if (img != null)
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

            EnterButton = EnterButtonObj.transform.Find("Middle/Enter").GetComponent<Image>();
            onSelect = EnterButton.transform.Find("EnterHu").gameObject;
            EnterLimit = EnterButton.transform.Find("LimitGold").GetComponent<Text>();
            RoomName = EnterButton.transform.Find("RoomName").GetComponent<Text>();
        }

        protected override void ResetImage()
        {
            uint nameId = info.NameID;
            for (int i = 0; i < MiddleImg.Count; i++)
            {
                // Every direct Image child of Ahead shares one sprite, and the same goes for Blue.
                // The sprites come from inherited fields, not from a bundle lookup here.
                MiddleImg[i].sprite = _Middle;
            }

            for (int i = 0; i < BlurImg.Count; i++)
            {
                BlurImg[i].sprite = _Blur;
            }

            LeftImg.sprite = _Left;
            RightImg.sprite = _Right;
        }

        /// <summary>
        /// 进入按钮上移显示
        /// </summary>
        protected override void ShowEnterButtonAnimation()
        {
            var movetween= EnterButtonObj.transform.DOLocalMoveY(0, 1.0f);
            movetween.SetEase(Ease.OutBack);
        }

        protected override void ShowAheadAnimation()
        {
            // Only the Y axis is tweened, from -600 after a reset up to 0.
            var movetween = Ahead.transform.DOLocalMoveY(0, 1.0f);
            movetween.SetEase(Ease.OutBack);
        }

        protected override void ShowBothSidesAnimation()
        {
            // Sides slide from ±500 on X to 0 in half the time taken by the front and button
            // tweens.
            Left.transform.DOLocalMoveX(0, 0.5f);
            Right.transform.DOLocalMoveX(0, 0.5f);
        }

        public override void ReSetStartPostionBeforeAnimation()
        {
            EnterButtonObj.transform.localPosition = new Vector3(0, -500, 0);
            Ahead.transform.localPosition = new Vector3(0, -600, 0);
            Right.transform.localPosition = new Vector3(500, 0, 0);
            // Only Left gets z = 1; the X tween leaves Z unchanged.
            Left.transform.localPosition = new Vector3(-500, 0, 1);
        }

        protected override void showBlurImage()
        {
            // Preview mode: panels off, Blue on; ShowNormalImage reverses it.
            this.Ahead.SetActive(false);
            this.Left.SetActive(false);
            this.Right.SetActive(false);
            Blue.SetActive(true);
        }

        protected override void ShowNormalImage()
        {
            this.Ahead.SetActive(true);
            this.Left.SetActive(true);
            this.Right.SetActive(true);
            Blue.SetActive(false);
        }
    }
}
