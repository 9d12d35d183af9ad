/*
 * A list row that shows a FamilyItem's title and downloads its image into a RawImage. SetContent
 * stores the item, fills the title and starts the image coroutine. A Button added during setup
 * sends the item's ID to the callback given to SetShowItemEvent. The _Init guard lets both Awake
 * and SetContent call FindChild safely.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tools;
using UnityEngine.UI;

namespace HallUI
{
    public class FamilyNoticeItemUI:MonoBehaviour
    {
        Text Title;
        RawImage Icon;

        public FamilyItem content;
        private bool _Init = false;

        private Tools.CallBackArg<long> ShowItem;
        void Awake()
        {
            FindChild();
        }

        public void SetShowItemEvent(Tools.CallBackArg<long> ShowEvent)
        {
            ShowItem = ShowEvent;
        }

        void FindChild()
        {
            // The guard matters because FindChild adds a Button component; each unguarded run
            // would add another one and another listener.
            if (_Init)
            {
                return;
            }
            Title = transform.Find("bg/Title").GetComponent<Text>();
            Icon = transform.Find("IconPanel/icon").GetComponent<RawImage>();

            Button button = gameObject.AddComponent<Button>();
            button.onClick.AddListener(OnClick);

            _Init = true;
        }

        void OnClick()
        {
            // The int ID is widened to Int64 to match the callback, and content must already be
            // set by SetContent before a click.
            Int64 ID = content.ID;
            if (ShowItem != null)
            {
                ShowItem(ID);
            }
        }


        public void SetContent(FamilyItem content)
        {
            if (!_Init)
            {
                FindChild();
            }
            this.content = content;
            Title.text = this.content.Title;
            StartCoroutine(loadSprite());

        }

        IEnumerator loadSprite()
        {

            var loadPic = new WWW(content.ImaAddress);       //根据图片的路径进行加载
            yield return loadPic;
            // Waits frame by frame until progress has reached 1 and isDone is set.
            while (loadPic.progress < 1 || !loadPic.isDone)
            {
                yield return new WaitForEndOfFrame();
            }


            // On a load error the message is logged and the previous texture is left in place.
            if (!string.IsNullOrEmpty(loadPic.error))
            {
                HNLogger.ErrorInfo(loadPic.error);
                yield break;
            }

            Texture2D texture = loadPic.texture;

            Icon.texture = texture;
            Icon.SetNativeSize();

            // Adds 5 pixels to each axis after native sizing; for example, a 100x80 image ends up
            // 105x85.
            Icon.rectTransform.sizeDelta = Icon.rectTransform.sizeDelta + new Vector2(5,5);
        }
    }
}
