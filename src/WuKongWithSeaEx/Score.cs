/*
 * Shows a score as a row of digit images at a world position. It removes itself after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace WuKongWithSeaEx
{
    public class Score : MonoBehaviour
    {

        public Image num;
        public static Score GetInstance(Vector3 pos, long score)
        {
            // Loads a new Score object under the UI score list each time; nothing is pooled. Local
            // z is set to 0 so the score lies on the canvas plane.
            GameObject gameobject = ResourcesLoader.instance.Load("Score", FishGameUI.instance.ScoreList, true);
            gameobject.SetActive(true);
            gameobject.transform.position = pos;
            gameobject.transform.localPosition = new Vector3(gameobject.transform.localPosition.x, gameobject.transform.localPosition.y, 0);
            Score s = gameobject.GetComponent<Score>();
            s.SetScore(score);
            return s;
        }

        IEnumerator Start()
        {
            // Destroys the whole score display, including its digit clones, 1 second after it
            // first starts running.
            yield return new WaitForSeconds(1);
            Destroy(gameObject);
        }

        void SetScore(long score)
        {
            string showScore = score.ToString();

            // Makes one image per decimal digit, from left to right. For example, 305 gives
            // coins[3], coins[0] and coins[5].
            for (int i = 0; i < showScore.Length; i++)
            {
                string symbol = showScore.Substring(i, 1);
                int digit = int.Parse(symbol);
                GetCoin(digit);
            }
        }

        void GetCoin(long score)
        {
            // Each digit is a clone of the template image under the same parent, with its sprite
            // replaced by the coin digit for that value.
            GameObject coinNum = GameObject.Instantiate(this.num.gameObject);
            coinNum.gameObject.SetActive(true);
            coinNum.transform.SetParent(this.num.transform.parent, false);
            coinNum.transform.localPosition = Vector3.zero;
            coinNum.transform.localScale = Vector3.one;
            coinNum.GetComponent<Image>().overrideSprite = FishGameUI.instance.coins[score];
        }
    }
}
