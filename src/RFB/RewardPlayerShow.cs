/*
 * A PlayerShow with three rank badges; ShowInfo redraws the player through Reset and then shows
 * the badge for the given rank.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class RewardPlayerShow : PlayerShow
    {
        public Image _Rank1;
        public Image _Rank2;
        public Image _Rank3;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Only the badge equal to r shows; any r outside 1 to 3 hides all three.
        /// </summary>
        public void SetRank(int r)
        {
            _Rank1.gameObject.SetActive( r == 1);
            _Rank2.gameObject.SetActive( r == 2);
            _Rank3.gameObject.SetActive( r == 3);
        }

        public void ShowInfo(int r)
        {
            Reset();
            SetRank(r);
        }

    }
}
