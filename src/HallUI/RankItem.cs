/*
 * Fills one leaderboard row from values passed by RankControl: text fields, a head icon loaded by
 * its numbered sprite name, a rank badge, and a gold amount shortened above ten thousand.
 */
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    public class RankItem : MonoBehaviour
    {
        public Text NickNameText;
        public Text GoldNumText;
        public Image Icon;
        public Image HeadIcon;
        public Text Sign;
        public Text RankIdText;
        public CUIButton showBtn;

        public void Show(string NickName, long GoldNum, int RankId, string sign, int sprite)
        {
            string spritename = "hall_icon_" + sprite;
            NickNameText.text = NickName;
            GoldNumText.text = this.ConvertString(GoldNum);
            RankIdText.text = RankId.ToString();
            HeadIcon.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite(spritename, "hall/others");
            Sign.text = sign;
            // RankId is one-based here. Ranks 1 to 3 get their own badge sprite, and every other
            // rank shares rank0.
            if (RankId < 4)
            {
                Icon.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("rank" + RankId, "hall/others");
            }
            else
            {
                Icon.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("rank0", "hall/others");
            }
        }

        private string ConvertString(long gold)
        {
            // For example, 10000 shows as 10000, while 25000 shows as 2 followed by the
            // ten-thousand unit, since integer division drops the remainder.
            if (gold <= 10000)
            {
                return gold.ToString();
            }
            else
            {
                return (gold / 10000).ToString() + "万";
            }
        }
    }
}
