/*
 * Animates one cell of a 5-column reel grid. Each cell is a sibling under a common parent;
 * posIndex is its sibling index and posIndex % 5 is its column, so a column holds children col,
 * col+5, ..., col+20. StartLoop waits, then scrolls the image down in three phases: a 20-frame
 * accelerating start, a constant-speed run that wraps from below lastPosY back to startPosY with
 * random sprites, and an 8-frame bounce back to the home position. When one cell's loop count runs
 * out, it shows selectImageIndex on and snaps every cell in its column, so the column stops
 * together. Cells at index 20 and above are hidden after stopping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace XSHZ
{
    public class ImageLoop : MonoBehaviour
    {
        private Vector2 localPos;
        private Image image;
        public int selectImageIndex;
        public int posIndex;
        /// <summary>
        /// rollFrame is the length of the final bounce in frames.
        /// </summary>
        int rollFrame = 8;//定义图片滚动的帧数
        int[] loopLenth = new int[] { };
        /// <summary>
        /// Holds per-frame step sizes for the accelerating start.
        /// </summary>
        private float[] inchingArray = new float[20];//前20帧滚动的距离
        public bool rollFinish;//图片初始滚动完毕
        private static int lastPosY = -1122;
        private static int startPosY = 128;
        public float speed = 5000;
        void Awake()
        {
            localPos = transform.localPosition;
            image = GetComponent<Image>();
            for (int i = 0, iMax = transform.parent.childCount; i < iMax; i++)
            {
                if (transform.parent.GetChild(i) == transform)
                {
                    posIndex = i;
                    break;
                }
            }

            // With rollFrame 8 the table has 5 entries of cumulative falling steps: 5, 9, 12, 14,
            // 15.
            loopLenth = new int[rollFrame / 2 + 1];
            for (int i = 0; i < loopLenth.Length; i++)
            {
                if (i == 0)
                {
                    loopLenth[i] = loopLenth.Length;
                }
                else
                {
                    loopLenth[i] = loopLenth.Length - i + loopLenth[i - 1];
                }
            }

            for (int i = 0; i < 20; i++)
            {
                // The step grows as i*i but is capped at speed*deltaTime measured at Awake. For
                // example, at 5000 and 0.016 s the cap is 80, so steps are 0, 1, 4, ..., 64, then
                // 80 from i = 9 onward.
                inchingArray[i] = i * i;
                if (inchingArray[i] > speed * Time.deltaTime)
                {
                    inchingArray[i] = (int)(speed * Time.deltaTime);
                }
            }
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update() { }

        public void StartLoop(int loopTime, float delay)
        {
            rollFinish = false;
            image.enabled = true;
            StartCoroutine(Loop(loopTime, delay));
        }

        IEnumerator Loop(int forLoop, float delay)
        {
            yield return new WaitForSeconds(delay);
            int frame = 0;
            while (frame < 20)
            {
                transform.localPosition -= new Vector3(0, inchingArray[frame]);
                frame++;
                // Crossing lastPosY wraps the image to the top. The overshoot, which is negative,
                // is added to startPosY so the spacing is kept.
                if (transform.localPosition.y < lastPosY)
                {
                    float overLenth = transform.localPosition.y - lastPosY;
                    transform.localPosition = new Vector2(transform.localPosition.x, startPosY + overLenth);
                    int randomValue;
                    // Random.Range with int bounds excludes the maximum. With spriteCount 12,
                    // columns 0 and 4 draw indices 0 to 10, and the middle columns draw 0 to 11.
                    if (posIndex % 5 == 0 || posIndex % 5 == 4)
                    {
                        randomValue = UnityEngine.Random.Range(0, GameManager.Instance.imageResource.spriteCount - 1);
                    }
                    else
                    {
                        randomValue = UnityEngine.Random.Range(0, GameManager.Instance.imageResource.spriteCount);
                    }
                    image.sprite = GameManager.Instance.imageResource.SpriteCollection[randomValue];
                }
                yield return new WaitForEndOfFrame();
            }

            // This loop ends after 300 total frames, when forLoop reaches 0, or when another cell
            // in the column sets rollFinish on this one.
            while (frame < 300 && forLoop > 0 && !rollFinish)
            {
                transform.localPosition -= new Vector3(0, speed * Time.deltaTime);
                frame++;
                if (transform.localPosition.y < lastPosY)
                {
                    transform.localPosition = new Vector2(transform.localPosition.x, startPosY);
                    // In this phase every column draws only indices 0 to 10.
                    int randomValue = UnityEngine.Random.Range(0, GameManager.Instance.imageResource.spriteCount - 1);
                    image.sprite = GameManager.Instance.imageResource.SpriteCollection[randomValue];
                    forLoop--;
                    // With one loop left, the target sprite is set so it travels through view on
                    // the last pass.
                    if (forLoop == 1)
                    {
                        image.sprite = GameManager.Instance.imageResource.SpriteCollection[selectImageIndex];
                    }
                    if (forLoop == 0 && !rollFinish)
                    {
                        image.sprite = GameManager.Instance.imageResource.SpriteCollection[selectImageIndex];

                        // Stops the whole column: each of the 5 cells gets rollFinish, its own
                        // target sprite and its home position. This also ends the other cells'
                        // loops on their next frame.
                        int tempIndex = posIndex % 5;
                        for (int i = 0; i < 5; i++)
                        {
                            ImageLoop loop = transform.parent.GetChild(5 * i + tempIndex).GetComponent<ImageLoop>();
                            loop.rollFinish = true;
                            loop.image.sprite = GameManager.Instance.imageResource.SpriteCollection[loop.selectImageIndex];
                            loop.transform.localPosition = loop.localPos;
                            if (loop.posIndex < 20)
                            {
                                loop.transform.localPosition = loop.localPos;
                            }
                            else loop.image.enabled = false;
                        }

                    }
                }
                yield return new WaitForEndOfFrame();
            }

            // Covers the 300-frame cap, forcing this cell into its final state.
            if (!rollFinish)
            {
                rollFinish = true;
                image.sprite = GameManager.Instance.imageResource.SpriteCollection[selectImageIndex];
                if (posIndex >= 20)
                {
                    image.enabled = false;
                }
            }

            frame = 0;
            while (frame < rollFrame)
            {
                if (frame < rollFrame / 2)
                {
                    // The bounce offset is sizeDelta.y times 0.01 times the table value. Frames 0
                    // to 3 use 5, 9, 12 and 14, and frames 4 to 7 use entries 4 down to 1 (15, 14,
                    // 12, 9), so the cell dips to 15% of its height and comes back up.
                    transform.localPosition = localPos - new Vector2(0, (transform as RectTransform).sizeDelta.y) * 0.01f * loopLenth[frame];
                }
                else
                {
                    transform.localPosition = localPos - new Vector2(0, (transform as RectTransform).sizeDelta.y) * 0.01f * loopLenth[rollFrame - frame];
                }
                frame++;
                yield return new WaitForEndOfFrame();
            }
            transform.localPosition = localPos;
            // For symbol 10 in cells 5 to 19, ShowFlagAnime is called on this transform and the
            // image is hidden.
            if (selectImageIndex == 10 && posIndex >= 5 && posIndex < 20)
            {
                GameManager.Instance.ShowFlagAnime(transform);
                if (image.enabled)
                {
                    image.enabled = false;
                }
            }
        }

        public void Hide()
        {
            if (image.enabled)
            {
                image.enabled = false;
            }
            // The first child, if any, is hidden together with the image.
            if (transform.childCount > 0)
                transform.GetChild(0).gameObject.SetActive(false);
        }

        public void Show()
        {
            if (!image.enabled)
            {
                image.enabled = true;
            }
            if (selectImageIndex == 10)
            {
                if (image.enabled)
                {
                    image.enabled = false;
                }
                // ShowFlagAnime is only called when the cell has no child yet, so a second call is
                // not made once one exists.
                if (transform.childCount == 0)
                    GameManager.Instance.ShowFlagAnime(transform);
            }
            if (transform.childCount > 0)
                transform.GetChild(0).gameObject.SetActive(true);
        }

        public void SetImage(Sprite sprite)
        {
            image.sprite = sprite;
        }

        public void Hide(float time)
        {
            StartCoroutine(StartHide(time));
        }

        IEnumerator StartHide(float time)
        {
            yield return new WaitForSeconds(time);
            image.enabled = false;
        }
    }
}
