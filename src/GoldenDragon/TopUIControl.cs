/*
 * Shows the jackpot pools as comma-grouped numbers. Each text starts at 999999 until data arrives,
 * then follows Game_PondRefresh events and GameUIControl's table setup.
 */
using EventHandleModel;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace GoldenDragon
{
    public class TopUIControl : MonoBehaviour
    {
        public static TopUIControl instance;
        public Text[] PondTexts;
        private void Awake()
        {
            instance = this;
            for (int i = 0; i < PondTexts.Length; i++)
            {
                // The format "#,##0" turns 999999 into "999,999", with separators from the current
                // culture.
                PondTexts[i].text = decimal.Parse("999999").ToString("#,##0");
            }
        }
        public void OnEnable()
        {
            AddEventListener();
            
        }

        public void OnDisable()
        {
            RemoveEventListener();
        }

        private void AddEventListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_PondRefresh, GamePond);
            
        }

       

        private void RemoveEventListener()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_PondRefresh, GamePond);
                
            }
        }

        public void GamePond(IEvent ive)
        {
            GamePondResult pondResult = (ive as GamePondResult);
            SetPondTexts(pondResult.data.i64Pond);
        }
        /// <summary>
        /// 奖池动态显示
        /// </summary>
        public void SetPondTexts(long[] i64Pond)
        {
            // The loop follows the incoming array, so PondTexts needs at least as many entries;
            // example: 1234567 shows as "1,234,567".
            for (int i = 0; i < i64Pond.Length; i++)
            {
                PondTexts[i].text =decimal.Parse(i64Pond[i].ToString()).ToString("#,##0");
            }
        }
        private void Update()
        {

        }
    }
}
