/*
 * One row of the result list: it shows the amount with an "x" prefix and a local timestamp, and
 * exposes a dark/light background pair that the controller flips to alternate row shades. The two
 * Init overloads do the same work for draw and history messages.
 */
using UnityEngine;
using ClientPlat;
using System;
using UnityEngine.UI;

namespace Roulette
{
    public class RewardItem : MonoBehaviour
    {
        Text textAmount;
        Text textTime;
        public int count;
        public ItemType itemType;
        public string time;


        public void Init(MSG_ZHUANPAN_History_Data data)
        {
            count = data.getCount;
            DateTime dt = DateTime.MinValue;
            // updateTime is read as seconds after 1970-01-01, with that start converted to local
            // time first; the format drops leading zeros on month, day and hour.
            dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(data.updateTime);
            time = dt.ToString("yyyy年M月d日 H:mm:ss");
            FindChild();
            textAmount.text = "x" + count;
            textTime.text = time;
        }

        public void Init(MSG_ZHUANPAN_DATA data)
        {
            count = data.getCount;
            DateTime dt = DateTime.MinValue;
            dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(data.updateTime);
            time = dt.ToString("yyyy年M月d日 H:mm:ss");
            FindChild();
            textAmount.text = "x" + count;
            textTime.text = time;
        }

        /// <summary>
        /// Looks up the "mout" and "time" text children only while the cached field is null, so
        /// repeated Init calls on a reused row skip the Find.
        /// </summary>
        void FindChild()
        {
            if (textAmount == null)
            {
                textAmount = transform.Find("mout").GetComponent<Text>();
            }
            if (textTime == null)
            {
                textTime = transform.Find("time").GetComponent<Text>();
            }
        }

        public bool isDrakImageEnable()
        {
            if(transform.Find("Image_Dark").gameObject.activeSelf)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// true shows Image_Light and hides Image_Dark; false does the reverse.
        /// </summary>
        public void SetImageDarkAndLight(bool value)
        {
            transform.Find("Image_Dark").gameObject.SetActive(!value);
            transform.Find("Image_Light").gameObject.SetActive(value);
        }
    }
}
