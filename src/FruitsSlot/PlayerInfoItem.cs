/*
 * One seat on the player panel. It shows an occupant's logo, money and crown under the "Yes"
 * child, and animates money changes. ShowItem fills an empty seat by copying the player data, and
 * HideItem empties it. UpdateMoney compares the new amount against the copied amount and shows the
 * difference as a coloured number that floats up and then hides. PlayerInfoView matches seats
 * through data.userID and IsHasPlayer.
 */
using DG.Tweening;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace FruitsSlot
{
    public class PlayerInfoItem : MonoBehaviour
    {
        public PlayerInfoData data;
        /// <summary>
        /// 玩家logo图片
        /// </summary>
        public Image ImageLogo;
        /// <summary>
        /// 玩家金钱
        /// </summary>
        public Text TextMoney;
        /// <summary>
        /// 玩家皇冠
        /// </summary>
        private Image ImageCrown;
        /// <summary>
        /// 玩家的余额变化显示
        /// </summary>
        private Text TextBalanceMoney;
        /// <summary>
        /// 有玩家物体
        /// </summary>
        public GameObject Yes;
        /// <summary>
        /// 空座物体
        /// </summary>
        public GameObject No;
        /// <summary>
        /// 是否有玩家
        /// </summary>
        public bool IsHasPlayer;
        private bool isPlay;

        void Awake()
        {
            // The data object is created in Awake, so an empty seat can be compared by userID (0
            // until the first occupant). After a player leaves, the seat keeps that player's ID.
            data = new PlayerInfoData();
            BindGameObject();
        }
        /// <summary>
        /// 初始化游戏组件
        /// </summary>
        private void BindGameObject()
        {
            // The seat's children must be named "Yes" and "No", and the four UI elements must sit
            // under "Yes".
            Yes = this.transform.FindChild("Yes").gameObject;
            No = this.transform.FindChild("No").gameObject;
            ImageLogo = Yes.transform.FindChild("ImageLogo").GetComponent<Image>();
            TextMoney = Yes.transform.FindChild("TextMoney").GetComponent<Text>();
            ImageCrown = Yes.transform.FindChild("ImageCrown").GetComponent<Image>();
            TextBalanceMoney = Yes.transform.FindChild("TextBalanceMoney").GetComponent<Text>();
        }
        /// <summary>
        ///当有玩家加入时，显示一个玩家的基本信息
        /// </summary>
        /// <param name="_data"></param>
        public void ShowItem(PlayerInfoData _data)
        {
            // An occupied seat ignores new data. PlayerInfoView only calls this for seats whose
            // IsHasPlayer is false.
            if (IsHasPlayer)
            {
                return;
            }

            InitData(_data);
            IsHasPlayer = true;
            // The money text scales to 1.2 over 0.5 s and back again (two yoyo loops, 1 s in
            // total).
            TextMoney.transform.DOScale(1.2f, 0.5f).SetLoops(2, LoopType.Yoyo);
            Yes.SetActive(IsHasPlayer);
        }
       /// <summary>
       /// 玩家退出房间时，隐藏一个人的信息
       /// </summary>
        public void HideItem()
        {
            if (IsHasPlayer)
            {
                IsHasPlayer = false;
                Yes.SetActive(IsHasPlayer);
            }
        }
        /// <summary>
        /// 初始化玩家的昵称，金钱，皇冠，头像
        /// </summary>
        /// <param name="_data"></param>
        public void InitData(PlayerInfoData _data)
        {
            // The fields are copied instead of keeping the caller's object, so UpdateMoney
            // measures changes against this seat's own last amount.
            data.money = _data.money;
            data.userID = _data.userID;
            data.name = _data.name;
            data.logoID = _data.logoID;
            data.menberValue = _data.menberValue;
            TextMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(data.money);
            // Only bit value 2 of the member value shows the crown. For example, 3 shows it and 4
            // hides it.
            if ((data.menberValue & 2) == 2)
            {
                ImageCrown.enabled = true;
            }
            else
            {
                ImageCrown.enabled = false;
            }

             // The logo is loaded by ID, for example logoID 5 loads "Sprites/Logo/Logo5".
             ImageLogo.sprite = Content.Utils.GetResourceByPath<Sprite>("Sprites/Logo/Logo"+data.logoID);

        }
        /// <summary>
        /// 当玩家金钱发生变化时，更新玩家金钱
        /// </summary>
        /// <param name="money"></param>
        public void UpdateMoney(long money)
        {
            long balanceMoney =0;
            // The difference is taken against the previous stored amount. For example, 1000
            // changing to 800 gives -200 in red, and 800 changing to 1000 gives "+200" in green. A
            // zero difference stores the value and shows nothing.
            balanceMoney= money - data.money;
            data.money = money;
            if (balanceMoney != 0)
            {
                SetBalanceMoney(balanceMoney);
            }
        }
        /// <summary>
        /// 显示余额变化的数字
        /// </summary>
        /// <param name="balanceMoney"></param>
        private void SetBalanceMoney(long balanceMoney)
        {
            if (balanceMoney < 0)
            {
                TextBalanceMoney.color = Color.red;
                TextBalanceMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(balanceMoney);
            }
            else
            {
                TextBalanceMoney.color = Color.green;
                TextBalanceMoney.text ="+"+ UtilsTool.GetMoneyStringByLongWithSymbol(balanceMoney);
            }
            // Killing with complete=true first finishes any running float, and its OnComplete
            // moves the text back down 80 and hides it. This lets a quick second change start from
            // the original position instead of stacking offsets.
            TextBalanceMoney.transform.DOKill(true);
            TextBalanceMoney.gameObject.SetActive(true);
            TextMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(data.money);
            TextMoney.transform.DOScale(1.2f, 0.5f).SetLoops(2, LoopType.Yoyo);
            // The delta text rises 80 units over 1.5 s. It is then moved back down by the same 80
            // and hidden, ready for the next change.
            TextBalanceMoney.transform.DOLocalMoveY(TextBalanceMoney.transform.localPosition.y + 80, 1.5f).OnComplete(() =>
            {
                TextBalanceMoney.transform.localPosition -= new Vector3(0, 80, 0);
                TextBalanceMoney.gameObject.SetActive(false);
            });
        }
        void Start()
        { }
        void Update()
        {

        }
    }
}
