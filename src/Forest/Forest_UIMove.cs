/*
 * Slides this panel down by the height of its MiddleUI child and back up. The sibling UpButton is
 * shown only while the panel is lowered. Clicking BackgroundButton lowers the panel and clicking
 * UpButton raises it. isMoving drops any request made while a tween runs and is cleared in each
 * tween's completion callback. WaitToShow reveals UpButton once MoveTime has passed.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace Forest
{
    public class Forest_UIMove : Forest_ButtonBindFunction
    {
        private RectTransform rt;
        private float MoveDestance;
        private Vector3 originalPos;

        private float MoveTime = 0.5f;
        private float endPos;
        private Transform UpButton;
        private bool isMoving;

        private void Awake()
        {
            rt = transform.Find("MiddleUI").transform.GetComponent<RectTransform>();
            MoveDestance = rt.rect.height;
            originalPos = transform.localPosition;
            // endPos is fixed here from the rect height, before the 700 check below. Replacing
            // MoveDestance with Screen.height later therefore does not change where the panel
            // stops; a height of 400 still lowers it by 400.
            endPos = originalPos.y - MoveDestance;
            UpButton = transform.parent.Find("UpButton");
            if (UpButton == null)
            {
                UnityEngine.Debug.LogError("兄弟，没这个东西啊！UpButton");
            }
            
            RootUI = transform.parent.gameObject;
            BindObjectClick("BackgroundButton", OnBackgroundButtonClick);
            BindObjectClick("UpButton", OnUpButtonClick);
            if (MoveDestance <= 700)
            {
                MoveDestance = Screen.height;
            }
        }

        public void MoveDown()
        {
            if (isMoving)
            {
                return;
            }
            isMoving = true;
            transform.DOLocalMoveY(endPos, MoveTime).OnComplete(() =>
            {
                isMoving = false;
            });
            // The wait matches the tween length, so UpButton appears as the slide finishes.
            StartCoroutine(WaitToShow());
        }

        public void MoveUp()
        {
            if (isMoving)
                return;
            isMoving = true;
            transform.DOLocalMoveY(originalPos.y, MoveTime).OnComplete(() =>
               {
                   isMoving = false;
               });
            // UpButton is hidden at once when the panel starts rising rather than when it arrives.
            UpButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// 初始化位置
        /// </summary>
        public void InitPos()
        {
            transform.localPosition = originalPos;
            UpButton.gameObject.SetActive(false);
        }

        private void OnUpButtonClick(GameObject go)
        {
            if (isMoving)
            {
                return;
            }
            MoveUp();
            UpButton.gameObject.SetActive(false);
        }

        private void OnBackgroundButtonClick(GameObject go)
        {
            if (isMoving)
            {
                return;
            }
            MoveDown();
            StartCoroutine(WaitToShow());
        }

        IEnumerator WaitToShow()
        {
            yield return new WaitForSeconds(MoveTime);
            UpButton.gameObject.SetActive(true);
        }
    }
}
