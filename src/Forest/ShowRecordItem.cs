/*
 * Draws one history row: the main image comes from the award type's enum name, and an overlay
 * shows either a lightning icon with a digit or an "X" with one or two digits. Every sprite is
 * looked up by name through GameResource. Show decides the layout from the child step, and
 * PlayTween moves only the row's y position.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace Forest
{
    /// <summary>
    /// 显示记录的一项
    /// </summary>
    public class ShowRecordItem : MonoBehaviour
    {
        /// <summary>
        /// References are found in Awake, so they are ready before Show or PlayTween is called
        /// on a newly activated item.
        /// </summary>
        void Awake()
        {
            FindImage();
            mystran = GetComponent<RectTransform>();
        }
        void FindImage()
        {
            GameObject mainKindGo = transform.Find("animal").gameObject;
            mainKind = mainKindGo.GetComponent<Image>();
            GameObject assistKindGo = transform.Find("shandian/shandian").gameObject;
            assistKind = assistKindGo.GetComponent<Image>();
            // Caches the icon as first loaded, so ShowLightning can restore it after ShowSendLight
            // has replaced it with "X".
            lightningSprite = assistKind.sprite;
            GameObject first = transform.Find("shandian/num1").gameObject;
            GameObject second = transform.Find("shandian/num2").gameObject;
            nums[0] = first.GetComponent<Image>();
            nums[1] = second.GetComponent<Image>();
        }
        public void Show(ResultHistory th)
        {
            byte bytepic = th.byHistoryPic;
            byte multiple = th.byMultiple;
            // The enum's name doubles as the sprite name in the Show methods.
            adt = (AwardRecordType)bytepic;
            this.multiple = Toolkit.Instance.ByteToInt(multiple);
            //特殊处理
            byte steps = th.byChildStep;
            // The child-step byte picks the layout; any type other than lightning or send-lamp
            // uses the plain layout.
            gt = (GameType)(byte)Toolkit.Instance.ByteToInt(steps);
            if (gt == GameType.GS_CHILD_LINGHTNING)
            {
                ShowLightning(adt, this.multiple);
            }
            else if (gt == GameType.GS_CHILD_SEND_LAMP)
            {
                ShowSendLight(adt, this.multiple);
            }
            else
            {
                ShowNormal(adt, this.multiple);
            }
        }
        /// <summary>
        /// 播放动画
        /// </summary>
        /// <param name="y">最终位置</param>
        /// <param name="time">时间</param>
        /// <param name="delay">延迟</param>
        public void PlayTween(float y, float time, float delay)
        {
            // x and z are captured once, so the tween changes only y.
            Vector3 p = mystran.localPosition;
            DG.Tweening.Core.DOGetter<float> getter = () => mystran.localPosition.y;
            DG.Tweening.Core.DOSetter<float> setter = (float x) =>
            {
                Vector3 current = new Vector3(p.x, x, p.z);
                mystran.localPosition = current;
            };
            DOTween.To(getter, setter, y, time).SetDelay(delay);
        }
        string GetSprintName(byte index)
        {
            // Returns the enum name for the byte, the same naming the sprite lookups use.
            AwardRecordType adt = (AwardRecordType)index;
            return adt.ToString();
        }
        public void ShowSendLight(AwardRecordType adt, int multiple)
        {
            mainKind.sprite = GameResource.Instance.GetSprite(adt.ToString());
            assistKind.gameObject.SetActive(true);
            assistKind.sprite = GameResource.Instance.GetSprite("X");
            //如果低于10 则显示数字
            if (multiple < 10)
            {
                nums[0].gameObject.SetActive(true);
                nums[0].sprite = GameResource.Instance.GetSprite(multiple.ToString());
                nums[1].gameObject.SetActive(false);
                nums[0].SetNativeSize();
                //移动组件显示  移动数字1到图形的60%处
                nums[0].gameObject.transform.localPosition = assistKind.gameObject.transform.localPosition + new Vector3(assistKind.preferredWidth * 0.6f, 0, 0);
                nums[0].gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            }
            else
            {
                int first = multiple / 10;
                int second = multiple % 10;
                //显示数字1
                nums[0].gameObject.SetActive(true);
                nums[0].sprite = GameResource.Instance.GetSprite(first.ToString());
                nums[1].gameObject.SetActive(true);
                nums[1].sprite = GameResource.Instance.GetSprite(second.ToString());
                //数字1按照原大小显示
                nums[0].SetNativeSize();
                nums[1].SetNativeSize();
                //移动组件显示  移动数字1到雷电图形的60%处
                nums[0].gameObject.transform.localPosition = assistKind.gameObject.transform.localPosition + new Vector3(assistKind.preferredWidth * 0.6f, 0, 0);
                // The second digit is offset by 60% of the first digit's native width, which is
                // measured before the 0.6 scale is applied.
                nums[1].gameObject.transform.localPosition = nums[0].gameObject.transform.localPosition + new Vector3(nums[0].preferredWidth * 0.6f, 0, 0);
                nums[0].gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                nums[1].gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            }
        }
        public void ShowLightning(AwardRecordType adt, int multiple)
        {
            mainKind.sprite = GameResource.Instance.GetSprite(adt.ToString());
            nums[1].gameObject.SetActive(false);
            nums[0].gameObject.SetActive(true);
            nums[0].sprite = GameResource.Instance.GetSprite(multiple.ToString());
            assistKind.gameObject.SetActive(true);
            assistKind.sprite = lightningSprite;
            nums[0].SetNativeSize();
            //移动组件显示  移动数字1到雷电图形的中心
            nums[0].gameObject.transform.localPosition = new Vector3(22, 11, 0);
            nums[0].gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        }
        public void ShowNormal(AwardRecordType adt, int multiple)
        {
            mainKind.sprite = GameResource.Instance.GetSprite(adt.ToString());
            // The plain layout hides the overlay and both digits, so a reused slot shows none of
            // its earlier content.
            assistKind.gameObject.SetActive(false);
            nums[0].gameObject.SetActive(false);
            nums[1].gameObject.SetActive(false);
        }
        //中间哪个记录
        Image mainKind;
        //辅助记录
        Image assistKind;
        Sprite lightningSprite;
        //展示的动物
        AwardRecordType adt;
        GameType gt;
        int multiple;
        RectTransform mystran;
        Image[] nums = new Image[2];
    }
}
