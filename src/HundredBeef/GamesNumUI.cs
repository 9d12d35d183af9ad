/*
 * Writes the round count and the hand count into the JuNumber and BaNumber child texts. The caller
 * passes both already formatted as strings.
 */
using UnityEngine.UI;

namespace HundredBeef
{
    /// <summary>
    /// 局数与把数
    /// </summary>
    public class GamesNumUI : SingletonMono<GamesNumUI>
    {
        public void SetGamesNumUI(string juNumber, string baNumber)
        {
            transform.Find("JuNumber").GetComponent<Text>().text = juNumber;
            transform.Find("BaNumber").GetComponent<Text>().text = baNumber;
        }
    }
}
