/*
 * Shows a floating win amount. SetScore places the item at a world position, draws up to four
 * digits with the shared number sprites, and tweens it 100 local units upward over one second
 * before hiding it. A count of five or more also plays the Baoji spine, which is hidden together
 * with the item.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine;
using Spine.Unity;

namespace JMGame
{
    public class ScoreItem : MonoBehaviour
    {
        private Transform Parent;
        private GameObject Score;
        /// <summary>
        /// Image0 to Image3 hold digits; Image4 is shown only when the last four digits are
        /// dropped.
        /// </summary>
        private Image[] ImageSocre = new Image[5];
        private GameObject SpineBaoji;

        void Awake()
        {
            BindGameObject();
        }

        private void BindGameObject()
        {
            Parent = this.transform.parent;
            Score = this.gameObject;
            SpineBaoji = Score.transform.FindChild("Baoji").gameObject;
            for (int i = 0; i < ImageSocre.Length; i++)
            {
                ImageSocre[i] = this.transform.FindChild("Number/Image" + i).GetComponent<Image>();
            }
        }

        public void SetScore(Vector3 pos,int count,long winScore)
        {
            string scoreTemp = winScore.ToString();
            // Values over four digits lose their last four digits and show Image4 instead. For
            // example, 123456 becomes "12" plus Image4, while 9999 shows all four digits.
            if (scoreTemp.Length > 4)
            {
                scoreTemp = scoreTemp.Substring(0, scoreTemp.Length - 4);
                ImageSocre[4].gameObject.SetActive(true);
            }
            else
            {
                ImageSocre[4].gameObject.SetActive(false);
            }
            // Only the first four characters are drawn, so a truncated value longer than four
            // digits shows just its leading four.
            for (int i = 0; i < ImageSocre.Length - 1; i++)
            {
                if (i < scoreTemp.Length)
                {
                    int temp = int.Parse(scoreTemp[i].ToString());
                    ImageSocre[i].sprite = LocalResourcesManager.Instance.NumberSprite[temp];
                    ImageSocre[i].gameObject.SetActive(true);
                }
                else
                {
                    ImageSocre[i].gameObject.SetActive(false);
                }
            }
            Score.transform.position = pos;
            Score.SetActive(true);
            float Y = Score.transform.localPosition.y;
            if (count < 5)
            {
                Score.transform.DOLocalMoveY(Y + 100, 1).SetEase(Ease.Linear).OnComplete(()=> 
                {
                    Score.SetActive(false);
                });
            }
            else
            {
                SpineBaoji.SetActive(true);
                SkeletonGraphic skeletonTemp = SpineBaoji.GetComponent<SkeletonGraphic>();
                Spine.AnimationState state = skeletonTemp.AnimationState;
                state.SetAnimation(0, "animation", false);
                Score.transform.DOLocalMoveY(Y + 100, 1).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Score.SetActive(false);
                    SpineBaoji.SetActive(false);
                });
            }
        }
    }
}
