/*
 * One row of the ranking list. GetInstance clones a template row under a parent and stores its
 * data and rank, Awake caches the logo, index and text components from named children, and
 * InitData then draws the row. data and rankIndex must be set before InitData runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VelveVia{
    public class VelveViaRankItem : MonoBehaviour
    {
        public VelveViaRankItemData data;
        private Image logo;
        private Image imageIndex;
        private Text textIndex;
        private Text money;
        private Text name;
        public VelveViaRankPanel panel;
        public int rankIndex;

        void Awake()
        {
            BindGameObject();
        }

        void Start()
        {

        }
        private void BindGameObject()
        {
            logo = transform.FindChild("ImageLogo").GetComponent<Image>();
            imageIndex = transform.FindChild("ImageIndex").GetComponent<Image>();
            textIndex = transform.FindChild("TextIndex").GetComponent<Text>();
            money = transform.FindChild("TextMoney").GetComponent<Text>();
            name = transform.FindChild("TextName").GetComponent<Text>();
        }
        public static VelveViaRankItem GetInstance(Transform parent, GameObject item, int index, VelveViaRankItemData tmpData)
        {
            // The clone is placed under the parent at local zero with unit scale, given the data
            // and rank, and activated before being returned.
            GameObject itemObj = GameObject.Instantiate(item);
            itemObj.transform.parent = parent;
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localScale = Vector3.one;
            // Puts the new row after its siblings, so rows appear in the order they are created.
            itemObj.transform.SetAsLastSibling();
            VelveViaRankItem temp = itemObj.GetComponent<VelveViaRankItem>();
            temp.data = tmpData;
            temp.rankIndex = index;
            itemObj.SetActive(true);
            return temp;
        }

        /// <summary>
        /// Writes into the passed item rather than into this one, and reactivates it so an existing
        /// row can be reused.
        /// </summary>
        public void SetData(VelveViaRankItem item, VelveViaRankItemData temp, int index)
        {
            item.data = temp;
            item.rankIndex = index;
            item.gameObject.SetActive(true);
        }

        public void InitData()
        {
            logo.sprite = UserInterface.UserInfo.UserLogoIconByLogoId(data.logoID);
            money.text = UtilsTool.GetMoneyStringByLongWithSymbol(data.money);
            name.text = data.name;
            // The local user's row gets one RGB color for money and name and every other row
            // another, with 0–255 values scaled to Unity's 0–1 range.
            if (data.userID == GameLogicTable.Instance.myInfo.UserID)
            {
                money.color = new Color(255 / 255.0f, 223 / 255.0f, 48 / 255.0f);
                name.color = new Color(255 / 255.0f, 223 / 255.0f, 48 / 255.0f);
            }
            else
            {
                money.color = new Color(199 / 255.0f, 175 / 255.0f, 140 / 255.0f);
                name.color = new Color(199 / 255.0f, 175 / 255.0f, 140 / 255.0f);
            }
            // Ranks 1 to 3 use a sprite, rank r taking indexSprite[r - 1], so rank 2 shows
            // indexSprite[1]; higher ranks show the number as text. rankIndex must be at least 1.
            if(rankIndex <= 3)
            {
                imageIndex.sprite = LocalImageManager.Instance.indexSprite[rankIndex - 1];
                imageIndex.SetNativeSize();
                imageIndex.enabled = true;
                textIndex.enabled = false;
            }
            else
            {
                imageIndex.enabled = false;
                imageIndex.SetNativeSize();
                textIndex.text = rankIndex.ToString();
                textIndex.enabled = true;
            }
        }


    }
}
