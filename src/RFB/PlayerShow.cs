/*
 * Shows one player seat at the RFB desk: icon, VIP marker, name, money and a floating money-change
 * label. SetPlayerData stores the data and marks the seat dirty, and the next Update redraws
 * through the virtual Reset, which subclasses override. Seat number 255 means the seat is empty
 * and clears it through UserUp. afterBetMoney holds the balance minus bets placed this round,
 * drawn in the plain format.
 */
using DG.Tweening;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class PlayerShow : MonoBehaviour
    {
        public Image _Icon;
        public Image _VipIcon;
        public Text _Name;
        public Text _Money;
        public string clientUIName;
        public Text _moneyChnage;
        public Material grayMaterial;

        private bool _hasInfo;
        public bool HasInfo { get { return _hasInfo; } }

        DeskPlayerInfo _PlayerData;
        /// <summary>
        /// Assigning this goes through SetPlayerData, so the art-font money format is the default.
        /// </summary>
        public DeskPlayerInfo PlayerData {
            get
            {
                return _PlayerData;
            }
            set
            {
                SetPlayerData(value);
            }
        }

        /// <summary>
        /// Seat 255 returns after clearing, so an empty seat never sets HasInfo or the dirty flag.
        /// </summary>
        public void SetPlayerData(DeskPlayerInfo player,bool isArtFont=true)
        {
            if (player.userSeatNo == 255)
            {
                UserUp();
                return;
            }
            afterBetMoney = player.userMoney;
            _PlayerData = player;
            _bDirty = true;
            _hasInfo = true;
            _moneyIsArtFont = isArtFont;
        }

        /// <summary>
        /// Sets the stored money, the after-bet balance and the text at once, and draws it in the
        /// plain format.
        /// </summary>
        public void SetPlayerMoney(long money)
        {
            _PlayerData.userMoney = money;
            afterBetMoney = money;
            ResetMoney(money,false, true);
        }
        long afterBetMoney = 0;
        /// <summary>
        /// Subtracts and clamps at zero: from 1000, bets of 300 then 800 show 700 and then 0. Since
        /// ResetMoney gets true for its last argument, the reduced amount is also written into
        /// _PlayerData.userMoney.
        /// </summary>
        public void SetAfterBetMoney(long betMoney)
        {
            afterBetMoney -= betMoney;
            afterBetMoney = afterBetMoney > 0 ? afterBetMoney : 0;
            ResetMoney(afterBetMoney,false, true);
        }
        bool _bDirty;

        void Update()
        {
            if (_bDirty)
            {
                Reset();
                _bDirty = false;
            }
        }
        protected bool _moneyIsArtFont = true;

        /// <summary>
        /// Redraws only when userID is not 0, so a cleared seat keeps its hidden fields.
        /// </summary>
        protected virtual void Reset()
        {
            if (_PlayerData.userID != 0)
            {
                ResetMoney(_PlayerData.userMoney, _moneyIsArtFont, true);
                ResetName(_PlayerData.userName);
                ResetIcon(_PlayerData.userIcon);
                ShowVipIcon(_PlayerData.isVip);
            }
        }

        /// <summary>
        /// Copies _PlayerData.userMoney, which SetAfterBetMoney and SetPlayerMoney have already
        /// updated.
        /// </summary>
        public void ResetAfterBetMoney() {
            afterBetMoney = _PlayerData.userMoney;
        }

        public virtual void ResetMoney(long money,bool isArtFont =true, bool resetMoney = true)
        {
            if (resetMoney)
            {
                _PlayerData.userMoney = money;
            }
            if (_Money != null)
            {
                if (isArtFont)
                {
                    _Money.text = UtilsTool.GetMoneyStringByLongPic(money);
                }
                else {
                    _Money.text = UtilsTool.GetMoneyStringByLong(money);
                }
                // The text is re-shown only when the seat has a player, so money written to an
                // empty seat stays hidden.
                if (!_Money.gameObject.activeSelf && HasInfo)
                {
                    _Money.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Home position of the money-change label, taken on first use; a label whose real home is
        /// exactly zero is re-read on every call.
        /// </summary>
        Vector3 localPos=Vector3.zero;
        public void ResetName(sbyte[] name)
        {
            if (_Name != null)
            {
                _Name.text = HNNetToolKit.Instance.SbyteArrayToString(name);
                if (!_Name.gameObject.activeSelf && HasInfo)
                {
                    _Name.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Zero changes are ignored. A gain uses the default material and a loss uses grayMaterial,
        /// and each call puts the label back at its home position before the rise.
        /// </summary>
        public void ShowMoneyChange(long userChangeMoney)
        {
            if (userChangeMoney!=0)
            {
                if (_moneyChnage!=null)
                {
                    if (localPos == Vector3.zero)
                    {
                        localPos = _moneyChnage.transform.localPosition;
                    }
                    _moneyChnage.transform.localPosition = localPos;


                    _moneyChnage.text = UtilsTool.GetMoneyStringByLongPic(userChangeMoney, true);

                    _moneyChnage.material = userChangeMoney > 0 ? null : grayMaterial;
                    _moneyChnage.gameObject.SetActive(true);
                    ShoWMoneyChangeCG();
                }
            }
        }

        private void ShoWMoneyChangeCG()
        {
            if (null != _moneyChnage)
            {
                // Moves the label up to local Y 60 over 0.6 seconds, then hides it.
                _moneyChnage.transform.DOLocalMoveY(60, 0.6f).OnComplete(() =>
                {
                    _moneyChnage.gameObject.SetActive(false);
                }); ;
            }
        }

        /// <summary>
        /// A logo number with no sprite hides the icon instead of keeping an old picture.
        /// </summary>
        public void ResetIcon(uint logo)
        {
            if (_Icon != null )
            {
                Sprite iconSprite = Content.Utils.GetResourceByPath<Sprite>("Sprites/Logo/Logo" + logo);
                
                if (iconSprite != null)
                {
                    _Icon.sprite = iconSprite;
                    _Icon.gameObject.SetActive(true);
                }
                else
                {
                    _Icon.gameObject.SetActive(false);
                }
            }
        }

        public void ShowVipIcon(byte bShow)
        {
            if (_VipIcon != null )
                _VipIcon.gameObject.SetActive(bShow>0);
        }

        /// <summary>
        /// Resets the data to a new DeskPlayerInfo and clears HasInfo, so later money or name
        /// updates don't re-show the hidden texts until SetPlayerData runs again.
        /// </summary>
        public void UserUp()
        {
            _PlayerData = new DeskPlayerInfo();
            if (_Icon != null)
                _Icon.gameObject.SetActive(false);
            if (_VipIcon != null)
                _VipIcon.gameObject.SetActive(false);
            if (_Name != null)
                _Name.gameObject.SetActive(false);
            if (_Money != null)
                _Money.gameObject.SetActive(false);
            _hasInfo = false;
        }
        void OnDestroy()
        {
            _Icon = null;
            _VipIcon = null;
            _Name = null;
            _Money = null;
        }

    }
}
