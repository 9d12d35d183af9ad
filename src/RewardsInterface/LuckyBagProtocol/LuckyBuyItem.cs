/*
 * Displays one gift pack from the shop list and sends its buy request. Setting Data stores the
 * pack and marks the row dirty, and the next Update runs RefreshUI once to fill name, details,
 * cost, remaining stock, end date and icon. Any exception there is logged, and fields after the
 * failing one stay unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Tools;

/// <summary>
/// LuckyBuyItem 代表的是一种礼包
/// </summary>
namespace RewardsInterface.LuckyBagProtocol
{
    /// <summary>
    /// 表示一种礼包
    /// </summary>
    public class LuckyBuyItem : MonoBehaviour
    {
        public Button _Buy;
        public Text _Name;
        public Text _Detail;
        public Text _DeadLine;
        public Image _Icon;
        public Text _Cost;
        public Text _Left;

        MSG_GP_Activity_Good _Data;

        public int DataID
        {
            get
            {
                return _Data.id;
            }
        }

        public MSG_GP_Activity_Good Data
        {
            set
            {
                _Data = value;
                _Dirty = true;
            }
        }

        private void RefreshUI()
        {
            try
            {
                // 名字
                _Name.text = Tools.HNNetToolKit.Instance.ByteArrayToString(_Data.name);
                // 详细信息
                string _msg = Tools.HNNetToolKit.Instance.ByteArrayToString(_Data.detail);
                // Turns literal backslash-n sequences in the text into real line breaks.
                _msg = _msg.Replace("\\n", "\n");
                _Detail.text = _msg;

                _Cost.text = _Data.need_diamond.ToString();

                // A topCount of 0 hides the stock line; otherwise, for example, currentCount 3 and
                // topCount 10 show 3/10.
                if (_Data.topCount != 0)
                {
                    _Left.text = string.Format("剩余数量:{0}/{1}", _Data.currentCount, _Data.topCount);
                }
                else
                {
                    _Left.text = string.Empty;
                }

                // StopTime counts seconds from the Unix epoch and is shown as a local date;
                // ToLocalTime treats the unspecified epoch value as UTC.
                DateTime time1 = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                DateTime endTime = time1.AddSeconds(_Data.StopTime);
                _DeadLine.text = endTime.ToString("结束日期:yyyy/MM/dd");

                _Icon.sprite = IconIDConfig.GetSpriteById(_Data.iconid);
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogException(ex);
            }
        }

        void Start()
        {
            if (_Buy != null)
            {
                _Buy.onClick.AddListener(OnBuyClick);
            }
        }

        private void OnBuyClick()
        {
            // Sends this pack's id; the result is handled by LuckyBagContent.RecvLuckyBagBuy.
            LuckyBagContent.SendLuckyBagBuy(_Data.id);
        }

        bool _Dirty;

        void Update()
        {
            if (_Dirty)
            {
                _Dirty = false;
                RefreshUI();
            }
        }
    }
}
