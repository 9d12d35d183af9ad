/*
 * Displays one jackpot ranking row. Assigning ItemData marks the row dirty, and the next Update
 * redraws it once through RefreshUI. Places 1 to 3 each get their own badge, while places 4 and
 * above share a numbered badge. The avatar, name, amount and hit count are filled from the record.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UserInterface;
using RewardsInterface.HandselRank.HandselProtocol;
using Tools;
using System;
namespace RewardsInterface.HandselRank
{
    public class HandselRankItem : RichBehaver
    {
        public GameObject _Rank1; // 第一名显示
        public GameObject _Rank2;  // 第二名显示
        public GameObject _Rank3;  // 第三名显示
        public GameObject _RankX;  // 4~n 名次显示
        public Text _RankText;
        public Image _Icon;  // 头像
        public Text _Name;   // 名称
        public Text _Money;  // 获奖金额
        public Text _Times;  // 中奖次数

        private HandSelRankItemData _Data;
        private bool _bDirty;
        public HandselRankItem()
        {
             
        }

        public HandSelRankItemData ItemData
        {
            set
            {
                if(_Data != null)
                {
                    // HandSelRankItemData does not override Equals, so this compares references.
                    // Reassigning the same object skips the redraw, while a different object with
                    // equal fields still triggers one.
                    if(!_Data.Equals(value))
                    {
                        _Data = value;
                        _bDirty = true;
                    }
                }
                else
                {
                    _Data = value;
                    _bDirty = true;
                }
              
            }

        }

        public short Rank
        {
            get
            {
                // With no data, the rank reads as 0.
                if (_Data == null)
                    return 0;

                return _Data.cRankIndex;
            }
        }

        private void RefreshUI()
        {
            if(_Data != null)
            {
                _Rank1.SetActive(_Data.cRankIndex == 1);
                _Rank2.SetActive(_Data.cRankIndex == 2);
                _Rank3.SetActive(_Data.cRankIndex == 3);
                // Rank 0 activates none of the four badges.
                _RankX.SetActive(_Data.cRankIndex >= 4);

                if (_RankX.activeSelf)
                {
                    _RankText.text = _Data.cRankIndex.ToString();
                }

                _Icon.sprite = UserInfo.UserLogoIconByLogoId(_Data.iLogoID);
                _Name.text = HNNetToolKit.Instance.ByteArrayToString(_Data.szName);
                _Money.text = UtilsTool.GetMoneyStringByLong(_Data.i64Money);
                _Times.text = _Data.iJackpotCount.ToString() + "次";
            }
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
			if (_bDirty)
			{
				// The flag is cleared before refreshing, so a refresh that throws is logged once
				// instead of being retried every frame.
				_bDirty = false;
				try
				{
					RefreshUI();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
        }
    }

}
