/*
 * Shows one player slot. The "Yes" child shows the avatar, money and crown while a player is
 * present, and the "No" child is shown while the slot is empty. Awake binds these children by
 * path. The SetState overloads switch between the two states and set IsAdd, which PlayerInfoBar
 * uses to find free slots. The three-argument overload also plays a floating gain or loss label
 * with DOTween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UserInterface;

namespace MoreWealthMoreLuck {
    public class PlayerInfoBarItem : PlayerInfoBar
    {

        public GameObject Yes;
        public GameObject No;
        private Image Crown;
        private Image Logo;
        private Text Money;
        public PlayerInfoData data;
        public bool IsAdd = false;
        public Text TextUpdateMoney;

        void Awake()
        {
            BindGameObject();
        }

        private void BindGameObject()
        {
            // FindChild returns null for a missing path, so each named child must exist or the
            // .gameObject/GetComponent call throws.
            Yes = transform.FindChild("Yes").gameObject;
            No = transform.FindChild("No").gameObject;
            Logo = transform.FindChild("Yes/ImageLogo").GetComponent<Image>();
            Money = transform.FindChild("Yes/TextMoney").GetComponent<Text>();
            Crown = transform.FindChild("Yes/ImageCrown").GetComponent<Image>();
            TextUpdateMoney = transform.FindChild("Yes/TextAddMoney").GetComponent<Text>();
        }

        private void InitData()
        {
            // data must be assigned before this call; the SetState overloads set it first.
            Logo.sprite = UserInfo.UserLogoIconByLogoId(data.logoID);
            Money.text = UtilsTool.GetMoneyStringByLongWithSymbol(data.money);

            //至尊玩家
            if ((data.menberValue & 2) == 2)
            {
                // For example, menberValue 3 has the 2 bit set and shows the crown, while 1 hides
                // it.
                Crown.enabled = true;
            }
            else
            {
                Crown.enabled = false;
            }
        }
        /// <summary>
        /// Refreshes only the money text, not the avatar or crown. The IsAdd parameter here shadows
        /// the field of the same name.
        /// </summary>
        private void InitData(bool IsAdd, long balanceMoney)
        {
            Money.text = UtilsTool.GetMoneyStringByLongWithSymbol(data.money);
            //添加
            if (IsAdd)
            {
                TextUpdateMoney.color = Color.green;
                // balanceMoney arrives already positive, and the sign comes from this prefix.
                TextUpdateMoney.text = "+" + UtilsTool.GetMoneyStringByLongWithSymbol(balanceMoney);
                TextUpdateMoney.gameObject.SetActive(true);
                // Floats the label up 50 units over one second, then the callback moves it back
                // down 50 and hides it, ready for the next update.
                TextUpdateMoney.transform.DOLocalMoveY(TextUpdateMoney.transform.localPosition.y + 50, 1.0f, false).OnComplete(() =>
                {
                    TextUpdateMoney.transform.localPosition -= new Vector3(0, 50, 0);
                    TextUpdateMoney.gameObject.SetActive(false);
                });
            }
            else
            {
                //扣除
                TextUpdateMoney.color = Color.red;
                // The loss branch is the same animation in red with a "-" prefix.
                TextUpdateMoney.text = "-" + UtilsTool.GetMoneyStringByLongWithSymbol(balanceMoney);
                TextUpdateMoney.gameObject.SetActive(true);
                TextUpdateMoney.transform.DOLocalMoveY(TextUpdateMoney.transform.localPosition.y + 50, 1.0f, false).OnComplete(() =>
                {
                    TextUpdateMoney.transform.localPosition -= new Vector3(0, 50, 0);
                    TextUpdateMoney.gameObject.SetActive(false);
                });
            }
        }

        /// <summary>
        /// 对玩家状态的设置，默认是玩家没有数据的状态
        /// </summary>
        /// <param name="isGetPlayer"></param>
        public void SetState(bool isGetPlayer)
        {
            // true shows the "Yes" panel without changing data; false also clears data, which is
            // how RemovePlayer marks a slot as empty.
            if (isGetPlayer)
            {
                No.SetActive(false);
                Yes.SetActive(true);
                IsAdd = true;
            }
            else
            {
                data = null;
                Yes.SetActive(false);
                No.SetActive(true);
                IsAdd = false;
            }
        }

        /// <summary>
        /// 切换状态，true时显示传入的玩家数据，false时隐藏玩家显示
        /// </summary>
        /// <param name="isGetPlayer"></param>
        public void SetState(bool isGetPlayer, PlayerInfoData tmpData)
        {
            // The false branch keeps data, unlike the one-argument overload, so a slot hidden this
            // way still matches its old userID in RemovePlayer.
            if (isGetPlayer)
            {
                No.SetActive(false);
                data = tmpData;
                InitData();
                Yes.SetActive(true);
                IsAdd = true;
            }
            else
            {
                Yes.SetActive(false);
                No.SetActive(true);
                IsAdd = false;
            }
        }

        public void SetState(bool isGetPlayer, PlayerInfoData tmpData, long balanceMoney)
        {
            if (isGetPlayer)
            {
                No.SetActive(false);
                data = tmpData;
                // Only a positive balance counts as a gain; -300 goes to the loss branch as 300,
                // and 0 shows as a loss of 0.
                if (balanceMoney > 0)
                {
                    InitData(true, balanceMoney);
                }
                else
                {
                    InitData(false, -balanceMoney);
                }
                Yes.SetActive(true);
                IsAdd = true;
            }
            else
            {
                Yes.SetActive(false);
                No.SetActive(true);
                IsAdd = false;
            }
        }
    }
}
