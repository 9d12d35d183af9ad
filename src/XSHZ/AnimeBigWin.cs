/*
 * Plays a big-win overlay that counts addMoney up as digit sprites. Show starts the Spine "in"
 * clip, the particles and the ShowMoney coroutine. ShowMoney loops "standby" while counting, then
 * plays "out", shrinks the digit grid and hides everything. addMoney has to be set before Show is
 * called.
 */
namespace XSHZ
{
    using DG.Tweening;
    using Spine.Unity;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using UnityEngine.UI;

    public class AnimeBigWin : MonoBehaviour
    {
        public int addMoney;

        [SerializeField]
        private Transform NumberGrid;
        public SkeletonGraphic ImageBigWin;
        public Ease easeType;

        public ParticleSystem particle;

        private void OnDisable()
        {
        }

        private void OnEnable()
        {
            Debug.Log(Time.frameCount);
        }

        public void Show()
        {
            base.gameObject.SetActive(true);
            this.ImageBigWin.gameObject.SetActive(true);
            Spine.AnimationState animationState = this.ImageBigWin.AnimationState;
            animationState.SetAnimation(0, "in", false);
            base.StartCoroutine(this.ShowMoney());
            this.particle.Play();
        }

        /// <summary>
        /// Splits value into digits, least significant first, then reverses them and writes them
        /// onto the first children of NumberGrid. A value of 0 yields no digits. Children past the
        /// digit count are left as they were until ShowMoney resets them.
        /// </summary>
        private void SetImage(int value)
        {
            List<int> list = new List<int>();
            while (value != 0)
            {
                list.Add(value % 10);
                value /= 10;
            }
            int count = list.Count;
            list.Reverse();
            for (int i = 0; i < count; i++)
            {
                this.NumberGrid.GetChild(i).GetComponent<Image>().sprite = GameManager.Instance.imageResource.Numbers[list[i]];
                this.NumberGrid.GetChild(i).gameObject.SetActive(true);
            }
        }

        private IEnumerator ShowMoney()
        {
            yield return new WaitForSeconds(0.3f);
            Spine.AnimationState animState = this.ImageBigWin.AnimationState;
            animState.SetAnimation(0, "standby", true);
            int frame = 0;
            int tempMoney = 0;
            // Step is a hundredth of addMoney, and never less than 1.
            int step = Math.Max(1, this.addMoney / 100);
            int add = 0;
            while (tempMoney < this.addMoney)
            {
                // Each frame adds a twelfth of what remains, but never less than step. The total
                // is then rounded down to a multiple of step and capped at addMoney. For example,
                // with addMoney=1200 and step=12, the first frame goes to 100, which rounds down
                // to 96.
                add = (this.addMoney - tempMoney) / 12;
                add = (add > step) ? add : step;
                tempMoney += add;
                tempMoney -= tempMoney % step;
                tempMoney = Math.Min(tempMoney, this.addMoney);
                this.SetImage(tempMoney);
                frame++;
                yield return new WaitForEndOfFrame();
            }
            Debug.Log("总共显示了" + frame + "帧");
            yield return new WaitForSeconds(0.6f);
            Debug.Log(Time.frameCount);
            animState.SetAnimation(0, "out", true);
            // The grid shrinks over 0.2s after a 0.3s delay; the 0.5s wait lets it finish before
            // the digits are hidden and the scale restored.
            Tweener tween = this.NumberGrid.DOScale(0f, 0.2f).SetDelay<Tweener>(0.3f);
            yield return new WaitForSeconds(0.5f);
            foreach (Transform item in this.NumberGrid)
            {
                item.gameObject.SetActive(false);
            }
            this.NumberGrid.transform.localScale = Vector3.one;
            base.gameObject.SetActive(false);
            this.ImageBigWin.gameObject.SetActive(false);
        }

        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
