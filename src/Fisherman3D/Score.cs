/*
 * Pops up a score as a row of digit images at a world position and removes it after one second.
 * GetInstance loads the Score prefab, then SetScore clones the template Image once for each
 * decimal digit and picks each sprite from UIBase.instance.coins by the digit's value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fisherman3D
{
    public class Score : MonoBehaviour
    {
        public Image num;

        public static Score GetInstance(Vector3 pos, long score)
        {
            GameObject go = ResourcesLoader.instance.Load("Score", UIBase.instance.goldList);
            go.transform.position = pos;

            Score s = go.GetComponent<Score>();
            s.SetScore(score);

            return s;
        }

        // Use this for initialization
        IEnumerator Start()
        {
            yield return new WaitForSeconds(1);
            GameObject.Destroy(gameObject);
        }

        void SetScore(long score)
        {
            string str = score.ToString();
            // For 305, this adds three images using coins[3], coins[0] and coins[5], in that
            // order, under the template's parent.
            for (int i = 0; i < str.Length; i++)
            {
                string s = str.Substring(i, 1);
                int ss = int.Parse(s);
                GetCoin(ss);
            }
        }

        void GetCoin(long score)
        {
            GameObject go = GameObject.Instantiate<GameObject>(num.gameObject);
            go.gameObject.SetActive(true);
            go.transform.SetParent(num.transform.parent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.GetComponent<Image>().overrideSprite = UIBase.instance.coins[score];
        }
    }
}
