/*
 * Panel listing the player's stake on each area. Awake publishes the instance and its show tween,
 * Start gathers all child Text labels, and ShowResult shows the panel and fills each label from
 * PlayerData.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Tools;

namespace Forest
{
    public class BetResult : MonoBehaviour
    {
        public static BetResult instance;
        private UIShowAndHide tween;
        public List<Text> result = new List<Text>();
        void Awake()
        {
            instance = this;
            tween = GetComponent<UIShowAndHide>();
        }
        void Start()
        {
            FindLable();
            Init();
        }
        void FindLable()
        {
            Text[] listText = transform.GetComponentsInChildren<Text>();
            result.AddRange(listText);
            // Sorting by object name fixes the order, so list position i is treated as area i in
            // ShowResult.
            result.Sort(delegate(Text t1, Text t2)
            {
                return t1.name.CompareTo(t2.name);
            });
        }
        void Init()
        {
            for (int i = 0; i < result.Count; i++)
            {
                result[i].text = "0";
            }
        }
        public void ShowResult()
        {
            tween.show();
            for (int i = 0; i < result.Count; i++)
            {
                int betNum = HNSingleton<PlayerData>.Instance.GetBetNum(i);
                result[i].text = betNum.ToString();
            }
        }
        public void CleanShow()
        {
            // Resets every label to zero without hiding the panel.
            Init();
        }
    }


}
