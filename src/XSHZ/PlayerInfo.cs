/*
 * Shows one seat at the table: avatar, gold, VIP crown, and a "waiting" text when the seat is
 * empty. UpdatePlayerInfo copies a DeskPlayerInfo into the fields and redraws; on an update it
 * also pops a floating +/- gold text for the change. PlayerLeave resets playerId to 0, which the
 * seat manager treats as a free seat.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UserInterface;
using Tools;

namespace XSHZ
{
    public class PlayerInfo : MonoBehaviour
    {
        public int playerId;
        public byte userSeatNo;
        public long userMoney;
        public int userIcon;
        public bool isVip;
        public string userName;
        public Text textWait;
        public Image imageUserIcon;
        public Text textUserName;
        public Text textUserGold;

        public Transform PopTemplate;   //Pop框


        public Transform Crown;

        public void UpdatePlayerInfo(DeskPlayerInfo info, bool isUpdate)
        {
            long changeMoney = 0;
            // The change is computed only when the same user is refreshed and before userMoney is
            // overwritten. For example, a stored 1000 and an incoming 1500 give +500; a different
            // user gives 0.
            if (this.playerId == info.userId)
            {
                changeMoney = info.i64Money - userMoney;
            }
            this.playerId = info.userId;
            this.userMoney = info.i64Money;
            this.userIcon = info.logoID;
            // The crown shown in InitUI depends on this permission check of memberValue.
            this.isVip = UserInfo.hasPremission(info.memberValue, VipPermission.kSpecialShowName);
            this.userName = HNNetToolKit.Instance.SbyteArrayToString(info.szName);
            if (isUpdate) InitUI(changeMoney); else InitUI();
        }

        private void InitUI()
        {
            textWait.gameObject.SetActive(false);
            imageUserIcon.gameObject.SetActive(true);
            textUserGold.gameObject.SetActive(true);
            Crown.gameObject.SetActive(isVip);
            // The avatar path is built from logoID, for example Sprites/Logo/Logo3 for icon 3.
            imageUserIcon.sprite = Content.Utils.GetResourceByPath<Sprite>(string.Format("Sprites/Logo/Logo{0}", userIcon));
            textUserGold.text = Util.ConvertMoney(userMoney);
        }

        private void InitUI(long changedMoney)
        {
            InitUI();
            string strAddMoney = Util.ConvertMoney(Math.Abs(changedMoney));
            bool win;
            // A change of exactly 0 takes the else branch and pops a red "-0".
            if (changedMoney > 0)
            {
                win = true;
                strAddMoney = "+" + strAddMoney;
            }
            else
            {
                win = false;
                strAddMoney = "-" + strAddMoney;
            }
            PopShow(strAddMoney, win);
        }



        private void PopShow(string value, bool win)
        {
            // Each pop is a fresh clone of the template under the same parent and at the same
            // position.
            GameObject pop = GameObject.Instantiate(PopTemplate.gameObject) as GameObject;
            pop.transform.SetParent(PopTemplate.parent);
            pop.transform.localScale = Vector3.one;
            pop.transform.localPosition = PopTemplate.localPosition;
            pop.gameObject.SetActive(true);
            Text t = pop.GetComponent<Text>();
            t.text = value;
            if (win)
                t.color = Color.green;
            else
                t.color = Color.red;

            // The clone rises to local y 100 over 1 s and is destroyed after 1 s, so the tween and
            // the object end together.
            pop.transform.DOLocalMoveY(100, 1).SetEase(Ease.OutCirc);
            GameObject.Destroy(pop, 1);
        }

        public void PlayerLeave()
        {
            playerId = 0;
            textWait.gameObject.SetActive(true);
            Crown.gameObject.SetActive(false);
            imageUserIcon.gameObject.SetActive(false);
            textUserGold.gameObject.SetActive(false);
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
