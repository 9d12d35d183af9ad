/*
 * Reveals five result panels one after another while a matching voice sequence plays alongside.
 * BindObjects caches, for each index i, the panel "Niu{i}", its number image, two side images and
 * the number image's DOTweenAnimation, so all five arrays share one index. ShowNiuNum checks for
 * at least five values, then starts two independent coroutines. SetImage reveals the panels in
 * turn and hides them all three seconds after the last one. PlayNiuSound plays "Compare" and then
 * one sound per value on its own fixed timing.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Tools;

namespace RALNEVO
{
    public class NiuView : ViewBehaviour
    {
        private GameObject[] niuPanel = new GameObject[5];
        private Image[] niuNum = new Image[5];
        private Image[] leftSideImage = new Image[5];
        private Image[] righSideImage = new Image[5];
        private DOTweenAnimation[] anims = new DOTweenAnimation[5];

        protected override void BindObjects()
        {
            base.BindObjects();
            for (int i = 0; i < niuPanel.Length; i++)
            {
                niuPanel[i] = RichBehaver.SearchChild<Transform>(transform, string.Format("Niu{0}", i)).gameObject;
                niuNum[i] = RichBehaver.SearchChild<Image>(niuPanel[i].transform, "Num");
                leftSideImage[i] = RichBehaver.SearchChild<Image>(niuPanel[i].transform, "side/left");
                righSideImage[i] = RichBehaver.SearchChild<Image>(niuPanel[i].transform, "side/right");
                anims[i] = niuNum[i].GetComponent<DOTweenAnimation>();
            }
        }

        public void ShowNiuNum(int[] niuNum)
        {
            // Fewer than five values only logs an error, and neither coroutine is started.
            if (niuNum.Length < 5) { Debug.LogError("牛数据长度不对:" + niuNum.Length); return; }
            StartCoroutine(SetImage(niuNum));
            StartCoroutine(PlayNiuSound(niuNum));
        }

        public void HideNiuNum()
        {
            for (int i = 0; i < niuPanel.Length; i++)
            {
                niuPanel[i].SetActive(false);
            }
        }

        /// <summary>
        /// The timing is fixed and independent of the animations: 0.5 s after "Compare", then 0.7 s
        /// per value. With five values the last sound starts 0.5 + 4 × 0.7 = 3.3 s in.
        /// </summary>
        IEnumerator PlayNiuSound(int[] niuNum)
        {

            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Compare");
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < niuNum.Length; i++)
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, niuNum[i].ToString());
                yield return new WaitForSeconds(0.7f);
            }
        }

        /// <summary>
        /// 设置各显示牛的部分
        /// </summary>
        /// <param name="niudata"></param>
        /// <returns></returns>
        IEnumerator SetImage(int[] niudata)
        {
            for (int i = 0; i < niudata.Length; i++)
            {
                // Values above 1000 show the side strip. For example, 1005 shows the sides and
                // loads sprite "hb1005", while 7 hides them and loads "hb7".
                bool haveNiu = niudata[i] > 1000 ? true : false;
                leftSideImage[i].transform.parent.gameObject.SetActive(haveNiu);
                // Both fills reset to 0 so the side strips animate from empty on every reveal.
                leftSideImage[i].fillAmount = 0;
                righSideImage[i].fillAmount = 0;

                niuNum[i].sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("hb" + niudata[i], 0);

                if (niuNum[i].sprite == null) Debug.LogError("找不到名为hb" + niudata[i] + "的图片");
                niuPanel[i].SetActive(true);

                // Rewinding and then restarting replays the number animation from its start.
                // Waiting for that tween to complete is what makes the panels appear one after
                // another.
                anims[i].DORewind();
                anims[i].DORestart();

                yield return anims[i].tween.WaitForCompletion();

                if (haveNiu)
                {

                    // The fill tweens are not awaited. They run during the 0.1 s pause and while
                    // the next panel starts.
                    leftSideImage[i].DOFillAmount(1, 0.4f);

                    righSideImage[i].DOFillAmount(1, 0.4f);
                }
                yield return new WaitForSeconds(0.1f);

            }
            // After the last panel, all panels stay visible for three seconds and are then hidden
            // together.
            yield return new WaitForSeconds(3);
            HideNiuNum();
        }
    }
}
