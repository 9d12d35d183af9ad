/*
 * Sizes and animates a pop-up row of buttons and closes it when the user clicks outside it. Awake
 * binds the children and widens the background to fit the buttons that are active at that moment.
 * Each enable runs ViewOnEnable, which grows the panel with a tween, and places a transparent,
 * stretched copy of UIRoot's fixedBg as the first child of the background's parent; clicking that
 * copy deactivates the panel. ViewOnDisable shrinks the panel and deactivates it when the tween
 * ends, and every disable destroys the copy and raises an AncillaryEvent through EventCenter.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;
using EventHandleModel;
using Tools;
using HallEvent;

namespace CellInteraction
{
    public class AncillaryPanel : MonoBehaviour
    {
        [SerializeField]
        private Vector2 CellSize = new Vector2(144f, 172f);

        [SerializeField]
        private float extraLen = 10f;

        RectTransform ButtonRoot;

        RectTransform Background;

        GameObject mask;

        /// <summary>
        /// Counts only children of ButtonRoot whose own active flag is set, and returns 0 when
        /// ButtonRoot was not found.
        /// </summary>
        int ButtonCount
        {
            get
            {
                if (ButtonRoot != null)
                {
                    int count = 0;
                    for (int i = 0; i < ButtonRoot.childCount; i++)
                    {
                        if (ButtonRoot.GetChild(i).gameObject.activeSelf)
                        {
                            count++;
                        }
                    }
                    return count;
                }
                return 0;
            }
        }
        /// <summary>
        /// ChildBind adds EnableAnime and DisableAnime to these delegates; AncillaryButton calls
        /// ViewOnDisable to close the panel with its animation.
        /// </summary>
        public Action ViewOnEnable;
        public Action ViewOnDisable;
        protected virtual void Awake()
        {
            ChildBind();
            DynamicSetBk();
        }

        protected virtual void ChildBind()
        {
            Background = transform.Find("Background/Bk") as RectTransform;
            ButtonRoot = transform.Find("ButtonRoot") as RectTransform;
            ViewOnEnable += EnableAnime;
            ViewOnDisable += DisableAnime;
        }
        protected virtual void DynamicSetBk()
        {
            // The width is extraLen plus one cell per active button, and the height is one cell:
            // with the defaults and three active buttons, 10 + 144 × 3 gives 442 by 172. This runs
            // only in Awake, so buttons toggled later do not resize the background.
            Background.sizeDelta = new Vector2(extraLen + CellSize.x * ButtonCount, CellSize.y);
        }
        void OnEnable()
        {
            if (ViewOnEnable != null)
                ViewOnEnable();

            mask = Instantiate(UIRoot.Instance.fixedBg.gameObject) as GameObject;
            mask.transform.SetParent(UIRoot.Instance.fixedBg.transform.parent);
            var rect = mask.GetComponent<RectTransform>();
            rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
            rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);
            // Zero insets with anchors from 0 to 1 stretch the copy over its parent, and the fully
            // transparent colour keeps it invisible while its Button still receives clicks.
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            mask.GetComponent<Image>().sprite = null;
            mask.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            mask.transform.SetParent(Background.parent);
            mask.transform.SetAsFirstSibling();
            rect.localScale = Vector3.one;

            mask.gameObject.SetActive(true);
            // Closing through the mask skips ViewOnDisable, so the panel deactivates at once
            // without the shrink tween.
            mask.GetComponent<Button>().onClick.AddListener(() => { gameObject.SetActive(false); });
        }
        void OnDisable()
        {
            // Each enable creates a fresh mask, so each disable destroys the current one.
            Destroy(mask);
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                AncillaryEvent tujiEvt = new AncillaryEvent();
                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(tujiEvt);
            }
        }
        private void InitReset(Transform current, GameObject parrent)
        {
            InitReset(current, parrent.transform);
        }
        /// <summary>
        /// Reparents only when a parent is given, then resets local scale and position and
        /// activates the object.
        /// </summary>
        private void InitReset(Transform current, Transform parrent)
        {
            if (parrent != null)
            {
                current.SetParent(parrent);
            }
            current.localScale = Vector3.one;
            current.localPosition = Vector3.zero;
            current.gameObject.SetActive(true);
        }

        #region Anime
        private void EnableAnime()
        {
#pragma warning disable 0618
            // Tweens the panel's size to 0 by 168 over half a second, and only then makes its
            // Selectables interactable.
            Tweener toggleAnimation = (transform as RectTransform).DOSizeDelta(new Vector2(0f, 168f), 0.5f, false).OnComplete(() =>
            {
                SetInteractable(true);
            });
#pragma warning restore 0618
        }
        private void DisableAnime()
        {
            // Interaction is switched off before the shrink starts, and the panel is deactivated
            // when the shrink ends, which runs OnDisable.
            SetInteractable(false);
#pragma warning disable 0618
            var toggleAnimation = (transform as RectTransform).DOSizeDelta(new Vector2(0f, 0f), 0.5f, false).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
#pragma warning restore 0618
        }
        private void SetInteractable(bool value)
        {
            // GetComponents reads only this GameObject, not the child buttons under ButtonRoot.
            var btns = GetComponents<Selectable>();
            foreach (Selectable button in btns)
            {
                button.interactable = value;
            }
        }
        #endregion
    }
}
