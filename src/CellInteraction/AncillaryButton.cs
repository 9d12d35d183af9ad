/*
 * Opens and closes the panel named BottomPanel under this object's grandparent, and swaps the
 * button between its two icons to match. A click on an open panel calls the panel's close action
 * and shows the open icon. A click on a closed panel activates it, so the panel's own enable
 * handler plays its opening tween, and shows the close icon. While enabled, the button also
 * listens for the panel-close event from EventCenter and returns to the open icon when it arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Tools;
using EventHandleModel;
using HallEvent;

namespace CellInteraction
{
    public class AncillaryButton : MonoBehaviour
    {
        AncillaryPanel panel;
        Button btn;

        Image ImageShow;
        Image ImageHide;
        void Awake()
        {
            // The path is fixed: BottomPanel must be a child of this object's grandparent, or Find
            // returns null and Awake throws on GetComponent.
            panel = transform.parent.parent.Find("BottomPanel").GetComponent<AncillaryPanel>();
            btn = GetComponent<Button>();
            if (btn == null)
            {
                btn = gameObject.AddComponent<Button>();
            }
            btn.onClick.AddListener(Onclick);
            ImageShow = transform.Find("ButtonShow").GetComponent<Image>();
            ImageHide = transform.Find("ButtonClose").GetComponent<Image>();
            // The button starts out tinting the open icon; EnableAnime and DisableAnime move
            // targetGraphic to whichever icon is visible.
            btn.targetGraphic = ImageShow;
        }
        void OnEnable()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_ancillaryPanelCloseEvent, AncillaryPanelCloseEvent);
        }
        void OnDisable()
        {
            // Removal is skipped when the EventCenter singleton no longer exists, so disabling
            // this button does not throw.
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_ancillaryPanelCloseEvent, AncillaryPanelCloseEvent);
            }
        }
        public void Onclick()
        {
            if (panel == null)
            {
                return;
            }
            // ViewOnDisable is only invoked while the panel is active, so the panel's Awake has
            // already bound it; its shrink tween ends by deactivating the panel.
            if (panel.isActiveAndEnabled)
            {
                panel.ViewOnDisable();
                DisableAnime();
            }
            else
            {
                panel.gameObject.SetActive(true);
                EnableAnime();
            }
        }
        #region 关闭事件
        void AncillaryPanelCloseEvent(IEvent evt)
        {
            DisableAnime();
        }
        #endregion
        #region 动画
        void EnableAnime()
        {
            btn.targetGraphic = ImageHide;
            ImageShow.gameObject.SetActive(false);
            ImageHide.gameObject.SetActive(true);
            Button imageMask = UIRoot.Instance.fixedBg;
        }

        void DisableAnime()
        {
            Button imageMask = UIRoot.Instance.fixedBg;
            btn.targetGraphic = ImageShow;
            ImageShow.gameObject.SetActive(true);
            ImageHide.gameObject.SetActive(false);
        }
        #endregion
        void Start()
        {

        }

        void Update()
        {

        }
    }
}
