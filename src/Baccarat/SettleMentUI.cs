/*
 * Fills the settlement panel from a game result: the per-area scores, the total, and the two point
 * values of the last filled road entry. AddListener and RemoveListener are empty, so the panel
 * subscribes to no event and is filled only when GameResultFun is called.
 */
namespace Baccarat
{
    using UnityEngine;
    using UnityEngine.UI;
    using Tools;

    public class SettleMentUI : MonoBehaviour
    {
        public Text[] jiesuanTexts;
        public Text TotalText;
        public Text Xpoint;
        public Text Zpoint;

        void Awake()
        {
            AddListener();
        }

        void AddListener()
        {
        }

        void RemoveListener()
        {
        }

        void OnDestroy()
        {
            RemoveListener();
        }


        /// <summary>
        /// Scans back from entry 49 and returns the index of the last entry whose byXpoint isn't
        /// 255, or 0 if all are 255. Example: with entries 0 to 7 filled, it returns 7.
        /// </summary>
        private int GetDataLength(S_C_GameResult data)
        {
            int index = 0;
            for (int i = 49; i >= 0; i--)
            {
                index = i;
                if (data.TLuziData[i].byXpoint != 255)
                {
                    break;
                }
            }
            return index;
        }

        public void GameResultFun(S_C_GameResult data)
        {

            AudioClip audioClip2 = ResourcesLoader.instance.LoadAudio("music/JieSuan");
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioClip2, false, 0.8f);

            int index = GetDataLength(data);
            // Writes one text per area score, so jiesuanTexts needs at least as many elements as
            // i64UserAreaScore.
            for (int i = 0; i < data.i64UserAreaScore.Length; i++)
            {
                jiesuanTexts[i].text = string.Empty + data.i64UserAreaScore[i];
            }
            TotalText.text = string.Empty + data.i64UserScoreSum;
            Xpoint.text = string.Empty + data.TLuziData[index].byXpoint;
            Zpoint.text = string.Empty + data.TLuziData[index].byZPoint;
        }
        
    }
}
