/*
 * One seat slot in the player list, whose Yes child shows an occupant's logo, money, crown and a
 * floating balance change. ShowItem fills an empty slot from a copy of the data, and HideItem
 * empties it. UpdateMoney turns a new total into a coloured delta that floats up and then hides.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace FiveBlessing
{
    public class PlayerInfoItem : MonoBehaviour
    {
        /// <summary>
        /// Own copy, filled by InitData, so later changes to the caller's object do not reach it.
        /// </summary>
        public PlayerInfoData data;
        public Image ImageLogo;
        public Text TextMoney;
        Image ImageCrown;
        Text TextBalanceMoney;
        public GameObject Yes;
        public GameObject No;
        public bool IsHasPlayer = false;
        bool isPlay = false;
        /// <summary>
        /// Binds in Awake so the child references exist before any ShowItem call.
        /// </summary>
        private void Awake()
        {
            data = new PlayerInfoData();
            BindGameObject();
        }
        void BindGameObject()
        {
            Yes = transform.FindChild("Yes").gameObject;
            No = transform.FindChild("No").gameObject;
            ImageLogo = Yes.transform.FindChild("ImageLogo").GetComponent<Image>();
            TextMoney = Yes.transform.FindChild("TextMoney").GetComponent<Text>();
            ImageCrown = Yes.transform.FindChild("ImageCrown").GetComponent<Image>();
            TextBalanceMoney = Yes.transform.FindChild("TextBalanceMoney").GetComponent<Text>();
        }
        /// <summary>
        /// An occupied slot ignores new data; HideItem must run first.
        /// </summary>
        public void ShowItem(PlayerInfoData _data)
        {
            if (IsHasPlayer)
            {
                return;
            }
            InitData(_data);
            IsHasPlayer = true;
            TextMoney.transform.DOScale(1.2f, 0.5f).SetLoops(2, LoopType.Yoyo);
            Yes.SetActive(IsHasPlayer);
        }
        public void HideItem()
        {

            if (IsHasPlayer)
            {
                IsHasPlayer = false;
                Yes.SetActive(IsHasPlayer);
            }
        }

        public void InitData(PlayerInfoData _data)
        {
            data.money = _data.money;
            data.userID = _data.userID;
            data.name = _data.name;
            data.logoID = _data.logoID;
            data.menberValue = _data.menberValue;
            TextMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(data.money);
            // Bit 0x02 of menberValue shows the crown: a value of 3 shows it, 4 does not.
            if ((data.menberValue & 0x02) == 0x02)
            {
                ImageCrown.enabled = true;
            }
            else
            {
                ImageCrown.enabled = false;
            }
            ImageLogo.sprite = UserInterface.UserInfo.UserLogoIconByLogoId(data.logoID);
        }
        /// <summary>
        /// Delta against the stored money. Going from 1000 to 1500 shows 500 in green with a plus
        /// sign; going from 1000 to 800 shows a negative 200 in red. An unchanged total only
        /// updates data.money and shows nothing.
        /// </summary>
        public void UpdateMoney(long money)
        {
            long balanceMoney = 0;
            balanceMoney = money - data.money;
            data.money = money;
            if (balanceMoney != 0)
            {
                SetBalanceMoney(balanceMoney);
            }
        }

        void SetBalanceMoney(long balanceMoney)
        {
            if (balanceMoney < 0)
            {
                TextBalanceMoney.color = Color.red;
                TextBalanceMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(balanceMoney);
            }
            else
            {
                TextBalanceMoney.color = Color.green;
                TextBalanceMoney.text = "+" + UtilsTool.GetMoneyStringByLongWithSymbol(balanceMoney);
            }
            TextBalanceMoney.gameObject.SetActive(true);
            TextMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(data.money);
            TextMoney.transform.DOScale(1.2f, 0.5f).SetLoops(2, LoopType.Yoyo);
            // Floats the delta 80 units up over 1.5 s, then moves it back down by 80 and hides it,
            // so the next delta starts from the same spot.
            TextBalanceMoney.transform.DOLocalMoveY(TextBalanceMoney.transform.localPosition.y + 80, 1.5f).OnComplete(delegate
            {
                TextBalanceMoney.transform.localPosition -= new Vector3(0, 80, 0);
                TextBalanceMoney.gameObject.SetActive(false);
            });
        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
