/*
 * Shows the current banker's avatar and name, or a waiting message with the avatar hidden.
 * BindObjects starts in the waiting state. SetZhuangInfo and SetZhuangForRobot load the avatar
 * from Sprites/Logo/Logo{n} and show it, and NoZhuangInfo returns the view to waiting.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RALNEVO
{
    public class ZhuangView : ViewBehaviour
    {
        private Image icon;
        private Text zhuangName;

        protected override void BindObjects()
        {
            base.BindObjects();
            icon = RichBehaver.SearchChild<Image>(transform, "icon/Image");
            zhuangName = RichBehaver.SearchChild<Text>(transform, "Text");
            icon.gameObject.SetActive(false);
            zhuangName.text = "等待玩家上庄";
        }

        public void SetZhuangInfo(RoomInterface.RoomPlayer data)
        {
            // A null player only resets the label; the icon keeps its previous state, whereas
            // NoZhuangInfo also hides it.
            if (data == null)
            {
                zhuangName.text = "等待玩家上庄";
                return;
            }
            icon.sprite = Content.Utils.GetResourceByPath<Sprite>(string.Format("Sprites/Logo/Logo{0}",data.LogoID));
            zhuangName.text = data.NickName;
            icon.gameObject.SetActive(true);
        }
        public void SetZhuangForRobot(string name,int iconIndex)
        {
            icon.sprite = Content.Utils.GetResourceByPath<Sprite>(string.Format("Sprites/Logo/Logo{0}", iconIndex));
            zhuangName.text = name;
            icon.gameObject.SetActive(true);
        }

        public void NoZhuangInfo()
        {
            icon.gameObject.SetActive(false);
            zhuangName.text = "等待玩家上庄";
        }
    }
}
