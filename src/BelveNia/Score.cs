/*
 * Shows floating score digits. GetInstance loads a "Score" object at a position, SetScore clones
 * the num image once per decimal digit with the matching coin sprite, and Start destroys the whole
 * object after one second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace BelveNia
{
    public class Score : MonoBehaviour
    {
        public Image num;

        public static Score GetInstance(Vector3 pos, long score)
        {
            GameObject go = ResourcesLoader.instance.Load("Score", FishGameUI.instance.ScoreList);
            go.SetActive(true);
            go.transform.position = pos;
            go.transform.localPosition = new Vector3(go.transform.localPosition.x,go.transform.localPosition.y, 0);
            Score script = go.GetComponent<Score>();
            script.SetScore(score);
            return script;
        }

        IEnumerator Start()
        {
            yield return new WaitForSeconds(1);
            Destroy(gameObject);
        }

        void SetScore(long score)
        {
            // Every character must be a digit: 305 yields clones showing coins[3], coins[0] and
            // coins[5], in that order. A minus sign makes int.Parse throw.
            string str = score.ToString();
            for (int i=0;i<str.Length;i++)
            {
                string _v = str.Substring(i, 1);
                int _s = int.Parse(_v);
                GetCoin(_s);
            }
        }

        void GetCoin(long score)
        {
            GameObject go = GameObject.Instantiate(num.gameObject);
            go.gameObject.SetActive(true);
            go.transform.parent = num.transform.parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            // coins must hold a sprite at every index from 0 to 9.
            go.GetComponent<Image>().overrideSprite = FishGameUI.instance.coins[score];
        }
    }
}
