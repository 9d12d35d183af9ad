/*
 * Abstract base for a room entry in the hall list. Show stores the room info and writes its name
 * and gold entry limit. It then runs either the first-show animation, which waits for four room
 * sprites from ResourceCacheManager before staggering the subclass animations, or a change
 * animation that shows a blur image for 0.3 seconds. Subclasses supply the image and animation
 * steps and must assign RoomName, EnterLimit, EnterButton and onSelect before Start runs. Hovering
 * the enter button toggles the onSelect highlight, and clicking it calls EnterRoomClick.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ShareData;
using Tools;
namespace HallUI
{
    public abstract class RoomItem : MonoBehaviour
    {
        protected IRoomInfo info;
       
        protected Text RoomName;
        protected Text EnterLimit;
       
        protected Image EnterButton;
        protected GameObject onSelect;
        
        public Tools.CallBack EnterRoomClick;

        protected abstract void ResetImage();
        protected abstract void ShowEnterButtonAnimation();
        protected abstract void ShowAheadAnimation();
        protected abstract void ShowBothSidesAnimation();
        public abstract void ReSetStartPostionBeforeAnimation();

        protected Sprite _Middle;
        protected Sprite _Left;
        protected Sprite _Right;
        protected Sprite _Blur;

        protected RoomItem()
        {
        }

        protected virtual void Start()
        {

            onSelect.SetActive(false);
            EventTriggerListener listener = EventTriggerListener.Get(EnterButton.gameObject);
            listener.onEnter += OnEnter;
            listener.onExit += OnExits;
            listener.onClick += OnClick;
        }
        /// <summary>
        /// Called on both disable and enable, so each show starts from the subclass's initial
        /// positions.
        /// </summary>
        protected virtual void OnDisable()
        {
            ReSetStartPostionBeforeAnimation();
        }
        public void OnEnable()
        {

            ReSetStartPostionBeforeAnimation();
        }
        public virtual void Show(ShareData.IRoomInfo info, bool isFirst)
        {
            SetInfo(info);
            if (isFirst)
            {
               
                StartCoroutine(ShowFirstAnimaton());
               
                // ResetImage is also called right after the coroutine starts, possibly before the
                // sprites are loaded. ShowFirstAnimaton calls it again once all four sprites are
                // available.
                ResetImage();
            }
            else
            {
                 
                StartCoroutine(ShowChangeAnimation());
            }
        }
        protected void SetInfo(IRoomInfo info)
        {
            this.info = info;
            RoomName.text = info.RoomName;
            EnterLimit.text = info.GoldLessPoint.ToString() + "  金币";

        }
         protected IEnumerator ShowFirstAnimaton()
        { 
            yield return StartCoroutine(WaitForLoadingSpite());
           
            ResetImage();
            ShowAheadAnimation();
            // Each 0.1 second wait staggers the parts once the sprites are ready: the front starts
            // at 0, the sides at about 0.1 s and the enter button at about 0.2 s.
            yield return new WaitForSeconds(0.1f);
           
            ShowBothSidesAnimation();
            yield return new WaitForSeconds(0.1f);
          
            ShowEnterButtonAnimation();
        }
        protected IEnumerator ShowChangeAnimation()
        {
            showBlurImage();
            yield return new WaitForSeconds(0.3f);
            ShowNormalImage();
        }

        private IEnumerator WaitForLoadingSpite()
        {
           

            // Sprite names are the room NameID plus a suffix. For example, NameID 12 gives
            // "12_Middle", "12_Left", "12_Right" and "12_Blur" in the bundle from
            // AssetBundleStr.GetRoomBundle(12).
            int NameId = (int)info.NameID;
            string bundleName = AssetBundleStr.GetRoomBundle(NameId);
            _Middle = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(NameId + "_Middle", bundleName);
            _Left = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(NameId + "_Left", bundleName);
            _Right = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(NameId + "_Right", bundleName);
            _Blur = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(NameId + "_Blur", bundleName);
            // Each missing sprite is requested again once per frame until the cache returns it,
            // one sprite after another.
            while (_Middle==null)
            {
                yield return new WaitForEndOfFrame();
                _Middle = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(NameId + "_Middle", bundleName);
            }
            while (_Left == null)
            {
                yield return new WaitForEndOfFrame();
                _Left = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(NameId + "_Left", bundleName);
            }
            while (_Right == null)
            {
                yield return new WaitForEndOfFrame();
                _Right = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(NameId + "_Right", bundleName);
            }
            while (_Blur == null)
            {
                yield return new WaitForEndOfFrame();
                _Blur = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(NameId + "_Blur", bundleName);
            }
        }

        #region 切换图片动画
        protected abstract void showBlurImage();
        protected abstract void ShowNormalImage();
      
        #endregion
        #region 事件
        void OnEnter(GameObject go)
        {
            if (!onSelect.activeSelf)
            {
                Tools.HNSingleton<HNAudioResource>.Instance.PlayUISelect();
                onSelect.SetActive(true);
            }
            // Cancels a pending Exits, so leaving and re-entering within 0.1 seconds keeps the
            // highlight on without replaying the sound.
            CancelInvoke("Exits");
        }
        void OnExits(GameObject go)
        {
            // Hiding is delayed by 0.1 seconds and invoked by method name, so renaming Exits
            // breaks it.
            Invoke("Exits", 0.1f);
           
        }
        void Exits()
        {
            onSelect.SetActive(false);
        }
        void OnClick(GameObject go)
        {
            if (EnterRoomClick != null)
                EnterRoomClick();
            else
                Debug.LogError("EnterRoomClick==null");
        }
        
       
        #endregion

    }
}
