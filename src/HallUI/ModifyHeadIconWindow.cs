/*
 * Shows a pop-up for choosing one of four preset avatar icons. Each time it is enabled, it hides
 * the window it was opened from and scales the panel up with a DOTween tween. It then rebuilds the
 * icon grid by cloning a hidden template four times; the entry matching the user's current LogoID
 * is labelled and disabled. A click turns the entry's GameObject name back into an icon number,
 * sends it through PersonalCenter and stores it in LogoID at once. It then re-enables every other
 * entry and refreshes the icon shown by PersonInfoWindow.
 */
using ClientPlat;
using DG.Tweening;
using EventHandleModel;
using HallEvent;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;
namespace HallUI
{
    //修改头像窗口
    public class ModifyHeadIconWindow : MonoBehaviour
    {
        private ScrollRect rect;
        /// <summary>
        /// Hidden prototype entry inside the Grid; its parent holds every cloned entry, and
        /// OnEnable keeps it while deleting the rest.
        /// </summary>
        private GameObject itemTemplate;
        private Button BtnCancel;
        public Transform panel;//弹窗 动画

        /// <summary>
        /// Window hidden while this one is open and shown again by Close; when null, Close clears
        /// the OnPropWindow flag instead.
        /// </summary>
        public GameObject historyWindow;

        private Image imageBlur;

        private Sprite blurBK;

        /// <summary>
        /// The setter writes straight into imageBlur, so it must only be used after Awake has found
        /// that Image.
        /// </summary>
        public Sprite BlurBK
        {
            get { return blurBK; }
            set
            {
                blurBK = value;
                imageBlur.sprite = blurBK;
            }
        }

        /// <summary>
        /// Rebuilt on every OnEnable with one Button per icon, in creation order; Onclick walks it
        /// to toggle which entry is disabled.
        /// </summary>
        private List<Button> allButtons;
        private Button selectButton;

        /// <summary>
        /// All child paths are fixed; if any is missing, the Find or GetComponent result is null
        /// and the following access throws.
        /// </summary>
        private void Awake()
        {
            panel = transform.Find("Panel");
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            rect = transform.Find("Panel/Scroll View").GetComponent<ScrollRect>();
            itemTemplate = rect.content.Find("Grid/IconTemplate").gameObject;
            BtnCancel = transform.Find("ReturnButton").GetComponent<Button>();
            BtnCancel.onClick.AddListener(Close);
            imageBlur.GetComponent<Button>().onClick.AddListener(Close);
        }

        private void OnEnable()
        {
            if (historyWindow != null)
            {
                historyWindow.gameObject.SetActive(false);
            }
            // Starting at zero scale makes the tween grow the panel to full size over 0.5 s, and
            // DisableGameMove runs only when it finishes.
            panel.localScale = Vector3.zero;
            panel.DOScale(1, 0.5f).OnComplete(DisableGameMove);
            // Walks the siblings backwards and removes every one except the template;
            // SetActive(false) hides each at once because Unity defers Destroy to the end of the
            // frame.
            for (int i = itemTemplate.transform.parent.childCount - 1; i >= 0; i--)
            {
                if (itemTemplate != itemTemplate.transform.parent.GetChild(i).gameObject)
                {
                    itemTemplate.transform.parent.GetChild(i).gameObject.SetActive(false);
                    GameObject.Destroy(itemTemplate.transform.parent.GetChild(i).gameObject);
                }
            }
            allButtons = new List<Button>();
            // i runs 1 to 4 and is used both as the sprite suffix and as the entry's name, e.g.
            // entry "3" shows hall_icon_3 and Onclick later parses "3" into LogoID 3.
            for (int i = 1; i <= 4; i++)
            {
                GameObject item = GameObject.Instantiate(itemTemplate);
                item.transform.SetParent(itemTemplate.transform.parent);
                // The scale is reset after reparenting because SetParent keeps world scale by
                // default, which can leave a different local scale.
                item.transform.localScale = Vector3.one;
                item.gameObject.SetActive(true);
                item.transform.Find("Icon").GetComponent<Image>().sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("hall_icon_" + i, "hall/others");
                item.name = i.ToString();
                Button btn = item.transform.Find("Button").GetComponent<Button>();
                // btn is declared inside the loop, so each lambda captures its own button rather
                // than the last one created.
                btn.onClick.AddListener(() => { Onclick(btn.gameObject); });
                allButtons.Add(btn);
                // LogoID is unsigned, so i is cast before comparing; the matching entry gets its
                // in-use label and cannot be pressed again.
                if (GameController.Instance.UserContent.Detail.LogoID == (uint)i)
                {
                    btn.transform.Find("Text").GetComponent<Text>().text = "已使用";
                    btn.interactable = false;
                }
            }
            // Fixes the scroll content at 1400 wide with zero height delta, whatever the number of
            // entries.
            rect.content.sizeDelta = new Vector2(1400, 0);
        }

        /// <summary>
        /// Runs when the opening tween completes; it marks a pop-up as open for HallUIControl and
        /// lets the blurred background take clicks.
        /// </summary>
        private void DisableGameMove()
        {
            HallUIControl.Instance.OnPropWindow = true;
            imageBlur.GetComponent<Button>().interactable = true;
        }

        /// <summary>
        /// With a history window, the flag stays true because that window is visible again;
        /// otherwise no pop-up remains and the flag is cleared.
        /// </summary>
        private void Close()
        {
            if (historyWindow != null)
            {
                historyWindow.gameObject.SetActive(true);
                HallUIControl.Instance.OnPropWindow = true;
            }
            else
            {
                HallUIControl.Instance.OnPropWindow = false;
            }
            this.gameObject.SetActive(false);
        }

        private void Onclick(GameObject obj)
        {
            // obj is the Button child; its parent's name is the icon number given in OnEnable.
            selectButton = obj.GetComponent<Button>();
            string name = obj.transform.parent.gameObject.name;
            int index = 0;
            bool sussecced = int.TryParse(name, out index);
            // A name that is not an integer only logs and returns, leaving the selection and
            // LogoID unchanged.
            if (!sussecced)
            {
                Debug.Log("任务名称非法！");
                return;
            }
            // The local LogoID is set right after the request is sent, without waiting for any
            // result event.
            HNSingleton<PersonalCenter>.Instance.MondifyUserLogo(index);
            GameController.Instance.UserContent.Detail.LogoID = (uint)index;
            // Exactly one entry, the one just clicked, ends up non-interactable.
            for (int i = 0; i < allButtons.Count; i++)
            {
                if (allButtons[i] == selectButton)
                {
                    allButtons[i].interactable = false;
                }
                else
                {
                    allButtons[i].interactable = true;
                }
            }
            // Uses the same sprite key as OnEnable, so the profile icon matches the chosen entry.
            PersonInfoWindow.Instance.SetUserIcon(HNSingleton<ResourceCacheManager>.Instance.GetSprite("hall_icon_" + index, "hall/others"));
        }

        /// <summary>
        /// 处理修改的回调
        /// </summary>
        /// <param name="evt"></param>
        void HandlerModifyResult(EventHandleModel.IEvent evt)
        {
            TextTipView.Instance.Hide();
            // The as cast gives null for any other event type, and the next line would then throw.
            HNHallModifyUserInfoResultEvent res = evt as HNHallModifyUserInfoResultEvent;
            if (res.MotifyType == ModifyType.ModifyLogo)
            {
                GameController.Instance.UserContent.Detail.CanEditNickName = false;
                PopMessageView.Instance.ShowPopMessage("修改头像成功！", 1f);
            }
        }

        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
