/*
 * Shows a dice roll and then its point. PlayDic sets the number, shows the dice, and reveals the
 * number one second later. StopDic hides both and cancels any pending reveal. Awake hides both at
 * the start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HundredBeef
{
    /// <summary>
    /// 摇骰子定发牌位置
    /// </summary>
    public class HBDiceMode : SingletonMono<HBDiceMode>
    {
        private GameObject dic;
        private Text pNumber;

        public override void Awake()
        {
            base.Awake();
            dic = transform.Find("Dic").gameObject;
            pNumber = transform.Find("Number").GetComponent<Text>();
            dic.SetActive(false);
            pNumber.gameObject.SetActive(false);
        }

        /// <summary>
        /// point 为 1 到 5 的发牌位置
        /// </summary>
        public void PlayDic(int point)
        {
            pNumber.text = point.ToString();
            pNumber.gameObject.SetActive(false);
            dic.SetActive(true);
            Invoke("ShowPNumber", 1f);
        }

        public void ShowPNumber()
        {
            pNumber.gameObject.SetActive(true);
        }

        public void StopDic()
        {
            // Without this call, a reveal scheduled by an earlier PlayDic would show the number
            // after the dice had been stopped.
            CancelInvoke("ShowPNumber");
            dic.SetActive(false);
            pNumber.gameObject.SetActive(false);
        }
    }
}
