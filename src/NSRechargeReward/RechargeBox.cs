/*
 * Drives one reward box on the recharge panel. Start blanks the texts, shows the closed sprite and
 * hooks press, release and click on it. The Data setter only stores the item and marks it dirty,
 * so the next Update redraws from it. Pressing starts a 0.8 s timer that reveals the description,
 * and releasing hides it after 0.1 s. A click while the description is still hidden asks the
 * server to open the box through RechargeBoxContent.SendDrawBox.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace NSRechargeReward
{
    public class RechargeBox : RichBehaver
    {
        [SerializeField] Transform _Opened;
        [SerializeField] Transform _Closed;
        [SerializeField] GameObject _Effect;
        [SerializeField] Text _Name;

        [SerializeField] GameObject _DesRoot;
        [SerializeField] Text _Introduce;
        [SerializeField] Text _Progress;
        RechargeBoxItem _Data;
        bool _bDirty;
        public RechargeBoxItem Data
        {
            set
            {
                _Data = value;
                _bDirty = true;
            }
        }
        void Start()
        {
            _Opened.gameObject.SetActive(false);
            _Closed.gameObject.SetActive(true);
            _Effect.gameObject.SetActive(false);
            _Name.text = string.Empty;
            _DesRoot.gameObject.SetActive(false);
            _Introduce.text = string.Empty;
            _Progress.text = string.Empty;
            // Only the closed sprite gets listeners, so once the opened sprite is shown the box no
            // longer reacts to touches.
            EventTriggerListener boxEvent = EventTriggerListener.Get(_Closed.gameObject);
            if (boxEvent != null)
            {
                boxEvent.onDown = OnTouchDown;
                boxEvent.onUp = OnTouchUp;
                boxEvent.onClick = OnClick;
            }
        }
        void OnClick(GameObject go)
        {
            // A hold long enough for ShowIntroduce to finish leaves the description showing, so
            // the click that ends that hold is treated as a look, not a claim.
            if (_DesRoot.activeSelf)//显示详情
            {
                Debug.Log("显示详情");
            }
            else//领取
            {
                // Stopped by name because OnTouchDown starts it by name; on a quick tap this
                // cancels the pending reveal before the draw request is sent.
                StopCoroutine("ShowIntroduce");
                Debug.Log("领取宝箱");
                RechargeBoxContent.SendDrawBox(_Data.iBoxID);
            }
        }
        void OnTouchDown(GameObject go)
        {
            Debug.Log("按下");
            StartCoroutine("ShowIntroduce");
        }
        void OnTouchUp(GameObject go)
        {
            Debug.Log("松开");
            StartCoroutine(HideIntroduce());
        }
        IEnumerator HideIntroduce()
        {
            // The short delay lets the click handler still see the description as active when it
            // runs on the same release.
            yield return new WaitForSeconds(0.1f);
            _DesRoot.SetActive(false);
        }
        IEnumerator ShowIntroduce()
        {
            yield return new WaitForSeconds(0.8f);
            _DesRoot.SetActive(true);
        }
        void Update()
        {
            if (_bDirty)
            {
                _bDirty = false;
                OnRefreshUI();
            }
        }
        private void OnRefreshUI()
        {
            if (_Data != null)
            {
                // The box shows as opened only when its state is neither 2 (not reached) nor 1
                // (claimable), which is the state 0 set after claiming; the effect marks state 1
                // only.
                bool Show = !_Data.UnComplate && !_Data.Drawable;
                _Opened.gameObject.SetActive(Show);
                _Closed.gameObject.SetActive(!Show);
                _Effect.gameObject.SetActive(_Data.Drawable);
                _Name.text = _Data.Name;
                _Introduce.text = _Data.Introduce;
                _Progress.text = _Data.iProgress.ToString();
            }
        }
    }
}
