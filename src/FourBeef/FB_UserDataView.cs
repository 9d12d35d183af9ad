/*
 * Drives one seat's widgets: head icon, name, gold, ready label, banker icon and a countdown.
 * Awake caches the child objects by fixed paths, and each setter writes one of them directly.
 * ShowCountTime starts a timer that Update lowers each frame, showing whole seconds rounded up and
 * hiding itself at zero. CloseCountTime stops the count and hides it, so it serves both for an
 * early stop and for the natural end.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FourBeef
{
    /// <summary>
    /// 一个座位的玩家信息 (头像、名字、金币、准备、庄家、倒计时)
    /// </summary>
    public class FB_UserDataView : MonoBehaviour
    {
        private GameObject UserInfo;
        private Image HeadIcon;
        private Text UserName;
        private Text GoldNum;
        private GameObject PrepareText;
        private GameObject ZhuangIcon;
        private GameObject CountTimeImg;
        private Text CountTimeText;
        private float LeftTime;
        private bool IsCounting;

        private void Awake()
        {
            FindChildren();
        }

        private void FindChildren()
        {
            // Info holds the icon, name and gold, so IsShowUserInfo shows or hides all three
            // together.
            UserInfo = transform.Find("Info").gameObject;
            HeadIcon = transform.Find("Info/HeadIcon").GetComponent<Image>();
            UserName = transform.Find("Info/UserName").GetComponent<Text>();
            GoldNum = transform.Find("Info/GoldNum").GetComponent<Text>();
            PrepareText = transform.Find("PrepareText").gameObject;
            ZhuangIcon = transform.Find("ZhuangIcon").gameObject;
            CountTimeImg = transform.Find("CountTime").gameObject;
            CountTimeText = transform.Find("CountTime/Text").GetComponent<Text>();
        }

        public void SetHeadIcon(string name)
        {
            // An empty seat has no icon name.
            if (string.IsNullOrEmpty(name))
            {
                // The previous sprite stays in place.
                return;
            }
            HeadIcon.sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(name, 0);
        }

        public void SetUserName(string name)
        {
            UserName.text = name;
        }

        public void SetGoldNum(long money)
        {
            // Shows the raw number with no grouping or sign.
            GoldNum.text = money.ToString();
        }

        public void IsShowPrepareText(bool isShow)
        {
            PrepareText.SetActive(isShow);
        }

        public void IsShowZhuangIcon(bool isShow)
        {
            ZhuangIcon.SetActive(isShow);
        }

        public void IsShowUserInfo(bool isShow)
        {
            UserInfo.SetActive(isShow);
        }

        public void ShowCountTime(float time)
        {
            LeftTime = time;
            IsCounting = true;
            CountTimeImg.SetActive(true);
            // Rounding up means a 4.2 s timer first shows 5, and the last second shows 1, not 0.
            CountTimeText.text = Mathf.CeilToInt(LeftTime).ToString();
        }

        public void CloseCountTime()
        {
            IsCounting = false;
            CountTimeImg.SetActive(false);
        }

        private void Update()
        {
            if (!IsCounting)
            {
                return;
            }
            LeftTime -= Time.deltaTime;
            // At or below zero the countdown hides itself and the frame's text update is skipped;
            // no callback is raised.
            if (LeftTime <= 0)
            {
                CloseCountTime();
                return;
            }
            CountTimeText.text = Mathf.CeilToInt(LeftTime).ToString();
        }
    }
}
