/*
 * Animates a won jewel into a row of slots. GetInstance clones a template under a start point,
 * then fills in the jewel type, the count, the target slot and the final parent. It activates the
 * clone last, which runs Awake. Awake finds the text and icon children, and Init shows the count
 * and icon and tweens the clone onto the empty slot. When the tween ends, the clone moves under
 * the final parent and the slot is hidden.
 */
using UnityEngine;
using DG.Tweening;
using EventHandleModel;

namespace JMGame
{
    /// <summary>
    /// 获取的每个砖石缓存
    /// </summary>
    public class AwardItem : MonoBehaviour
    {
        UnityEngine.UI.Text TextMount;                          // 砖石数量文字
        UnityEngine.UI.Image ImageJewel;                        // 砖石类型图片

        /// <summary>
        /// Set by GetInstance while the clone is still inactive, before Awake reads it; Init uses
        /// it as an index into LocalResourcesManager.Instance.JewelsType.
        /// </summary>
        [HideInInspector]
        public int JewelType;                   
        /// <summary>
        /// Set by GetInstance before activation; Init shows it after an "x", so 3 is displayed as
        /// "x3".
        /// </summary>
        [HideInInspector]
        public int Mount;

        /// <summary>
        /// Slot the clone flies to; its position is read once, when Init starts the tween, and the
        /// slot is hidden when the tween completes.
        /// </summary>
        public Transform Empty;
        /// <summary>
        /// Parent the clone moves under after it arrives, placed as the first child.
        /// </summary>
        public Transform ItemParent;

        /// <summary>
        /// Binding has to come first, because Init writes to the bound text and image.
        /// </summary>
        void Awake()
        {
            BindGameObject();
            Init();
        }

        void BindGameObject()
        {
            TextMount = transform.FindChild("TextMount").GetComponent<UnityEngine.UI.Text>();       // 砖石数量文字
            ImageJewel = transform.FindChild("ImageIcon").GetComponent<UnityEngine.UI.Image>();     // 砖石类型图片
        }

        private void Init()
        {
            TextMount.text = "x" + Mount.ToString();                                                // 砖石数量
            ImageJewel.sprite = LocalResourcesManager.Instance.JewelsType[JewelType];               // 返回上方对应的砖石类型

            // Moves in world space over 0.2 seconds with a quint ease-out; the reparenting below
            // waits until the tween completes.
            transform.DOMove(Empty.position, 0.2f)
                     .SetEase(Ease.OutQuint)
                     .OnComplete(() =>
                     {
                         transform.SetParent(ItemParent);
                         transform.SetAsFirstSibling();
                         Empty.gameObject.SetActive(false);
                     });
        }

        /// <summary>
        /// 获得砖石，复制AwardItem移动到乐队空余地方的位置
        /// </summary>
        /// <param name="item"></param>
        /// <param name="parent"></param>
        /// <param name="Pos"></param>
        /// <param name="Empty"></param>
        /// <param name="type"></param>
        /// <param name="mount"></param>
        public static void GetInstance(GameObject item, Transform parent, Transform Pos, Transform Empty, int type, int mount)
        {
            // The template is deactivated while it is cloned, so the clone starts inactive and its
            // Awake does not run until the fields below are set; the template's own active state
            // is then restored.
            bool itemWasActive = item.activeSelf;
            item.SetActive(false);
            var AwardItem = Instantiate(item);
            item.SetActive(itemWasActive);
            AwardItem.SetActive(false);

            // Assigning parent keeps the world transform, so scale and local position are reset
            // afterwards to put the clone at Pos's origin at normal size.
            AwardItem.transform.parent = Pos;
            AwardItem.transform.localScale = Vector3.one;
            AwardItem.transform.localPosition = Vector3.zero;
            AwardItem.transform.SetAsFirstSibling();

            var AwardItemContent = AwardItem.GetComponent<AwardItem>();
            AwardItemContent.ItemParent = parent;
            AwardItemContent.Empty = Empty;
            AwardItemContent.Mount = mount;
            AwardItemContent.JewelType = type;

            // Activating here runs Awake, and through it Init and the tween, using the values just
            // assigned.
            AwardItem.SetActive(true);

            Empty.SetAsFirstSibling();                                                          // 将空余太乐队提权
            Empty.gameObject.SetActive(true);                                                   // 将空余砖石显示出来
        }

        void Start()
        {

        }

        void Update()
        {

        }
    }
}
