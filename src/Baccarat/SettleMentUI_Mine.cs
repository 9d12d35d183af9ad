/*
 * Fills a second settlement panel the same way: the area scores, the total, and the byXpoint and
 * byZPoint of the last filled road entry, when GameResultFun is called.
 */
namespace Baccarat
{
    using UnityEngine;
    using UnityEngine.UI;
    using Tools;

    public class SettleMentUI_Mine : MonoBehaviour
    {
        public Text[] scoreMessage;
        public Text totalScore;
        public Text xianScore;
        public Text zhuangScore;
        /// <summary>
        /// Same scan as in SettleMentUI: the last index from 49 down to 0 whose byXpoint isn't 255,
        /// or 0 if there is none.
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
            // scoreMessage must hold at least one text for each entry of i64UserAreaScore.
            for (int i = 0; i < data.i64UserAreaScore.Length; i++)
            {
                scoreMessage[i].text = string.Empty + data.i64UserAreaScore[i];
            }
            totalScore.text = string.Empty + data.i64UserScoreSum;
            xianScore.text = string.Empty + data.TLuziData[index].byXpoint;
            zhuangScore.text = string.Empty + data.TLuziData[index].byZPoint;
        }
    }
}
