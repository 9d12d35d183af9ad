/*
 * Fills one row of a ranking list from a RankInfo: rank number, icon, VIP crown, name and
 * winnings. SetData stores the info, writes every field and then activates the row. Each setter
 * returns early when its field is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
using Content;
using Tools;

namespace RFB
{
    public class RankItemShow : MonoBehaviour
    {
        public Text rankNum;
        public Image icon;
        public GameObject vipCrown;
        public Text name;
        public Text winMoney;
        RankInfo data = new RankInfo();

        public void SetData(RankInfo info)
        {
            data = info;
            SetPlayerInfo();
            gameObject.SetActive(true);
        }

        public void HideSelf()
        {
            gameObject.SetActive(false);
        }

        void SetPlayerInfo()
        {
            setRank();
            setVip();
            setIcon();
            setWinMoney();
            setName();
        }

        void setName()
        {
            if (null == name)
            {
                return;
            }
            name.text = HNNetToolKit.Instance.SbyteArrayToString(data.name);
        }

        /// <summary>
        /// A win of zero or less leaves whatever text the row already had.
        /// </summary>
        void setWinMoney()
        {
            if (null == winMoney ||
                data.winMoney <= 0)
            {
                return;
            }
            winMoney.text = UtilsTool.GetMoneyStringByLongPic(data.winMoney);
        }

        void setIcon()
        {
            if (null == icon)
            {
                return;
            }
            // The icon number is appended to the path; if no sprite exists, the old one stays.
            Sprite iconSprite = Utils.GetResourceByPath<Sprite>("Sprites/Logo/Logo" + data.icon);
            if (null != iconSprite)
            {
                icon.sprite = iconSprite;
            }
        }

        void setVip()
        {
            if (null == vipCrown)
            {
                return;
            }
            // The crown shows for any isVip value above 0.
            vipCrown.SetActive(data.isVip > 0);
        }

        /// <summary>
        /// Ranks 1 to 3 leave the text untouched, so a rank of 2 writes nothing; the number is
        /// written from rank 4 on.
        /// </summary>
        void setRank()
        {
            if (null == rankNum ||
                data.rankNum < 4)
            {
                return;
            }
            rankNum.text = data.rankNum.ToString();
        }

    }
}
