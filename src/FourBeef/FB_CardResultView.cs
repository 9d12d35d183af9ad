/*
 * Drives the end-of-round overlay: a win or lose banner, plus a completion marker, a floating
 * money label and an animated hand-value badge for each seat. Awake resolves every widget once, by
 * seat index, so each list holds one entry per seat in seat order. Every public method indexes
 * those lists with the same seat number. Sprites come from the resource cache by name, and the
 * animations use DOTween tweens. Hand values arrive offset by 1000.
 */
using FourBeef;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace FourBeef
{
    /// <summary>
    /// 当前牌局的游戏结果
    /// </summary>

    public class FB_CardResultView : MonoBehaviour
    {
        private Image WinOrLose;
        private List<Image> CompleteImg = new List<Image>();
        private List<Image> NiuNum = new List<Image>();
        private List<Image> NiuBG = new List<Image>();
        private List<Text> MoneyChange = new List<Text>();
        /// <summary>
        /// IsShowMoneyChange replaces this array wholesale with the proxy's prepared flags.
        /// </summary>
        private bool[] PlayerPrepare = new bool[FBTools_Config.PLAYERNUM];

        private void Awake()
        {
            // The finder's root is shared, so it is pointed at this view before the banner lookup.
            FBTools_FindGameObject BaseFind = FBTools_FindGameObject.GetInstance;
            BaseFind.SetRootUI(this.transform);

            WinOrLose = BaseFind.FindComponet<Image>("WinOrLose/WinOrLoseImage");

            for (int i = 0; i < FBTools_Config.PLAYERNUM; i++)
            {
                string CompletName = "CompleteText_" + i.ToString();
                string NiuPositionName = "NiuPosition_" + i.ToString();
                string MoneyChangeName = "MoneyChange_" + i.ToString();

                // These lookups bypass the finder and throw if a child is missing. The hierarchy
                // must contain CompleteText_i, NiuPosition_i and MoneyChange_i for every seat.
                CompleteImg.Add(transform.Find(CompletName).GetComponent<Image>());
                NiuBG.Add(transform.Find(NiuPositionName).GetComponent<Image>());
                MoneyChange.Add(transform.Find(MoneyChangeName).GetComponent<Text>());

            }

            for (int i = 0; i < NiuBG.Count; i++)
            {
                // Each badge's number image is the NiuNum child of that seat's background, so
                // NiuNum[i] pairs with NiuBG[i].
                Image UserNiu = NiuBG[i].transform.Find("NiuNum").GetComponent<Image>();
                NiuNum.Add(UserNiu);
            }
        }
        public void ShowGameResult(long winMoney, bool isShow)
        {

            if (isShow)
            {
                WinOrLose.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                WinOrLose.transform.parent.gameObject.SetActive(false);
                return;
            }

            // A change of zero counts as a win.
            if (winMoney >= 0)
            {
                GetSprite(WinOrLose, "Win");
            }
            else
            {
                GetSprite(WinOrLose, "Lose");
            }
        }


        public void IsShowCompleteImage(int ClientNo ,bool isShow)
        {
            // Only the slot equal to ClientNo changes, and the sound plays only when showing. An
            // out-of-range ClientNo does nothing.
            for (int i = 0; i < CompleteImg.Count; i++)
            {
                if(i == ClientNo)
                {
                    CompleteImg[i].gameObject.SetActive(isShow);
                    if (isShow)
                    {
                        FBTools_AudioPlayer.GetInstance.PlayCompleteSound();
                    }
                }
            }
        }

        /// <summary>
        /// Passing null hides every money label. Otherwise each prepared seat's label shows its
        /// moneydata value.
        /// </summary>
        public void IsShowMoneyChange(long[] moneydata = null)
        {
            if (moneydata == null)
            {
                foreach (var text in MoneyChange)
                {
                    text.gameObject.SetActive(false);
                }
            }
            else
            {
                // moneydata is read at the same seat index, so it needs at least as many entries
                // as there are labels.
                PlayerPrepare = FB_UserDataProxy.GetInstance.GetUserPrepare();
                for (int i = 0; i < MoneyChange.Count; i++)
                {
                    if (PlayerPrepare[i])
                    {
                        MoneyChange[i].text = moneydata[i].ToString();
                        MoneyChange[i].gameObject.SetActive(true);
                        StartCoroutine(CGForMoneyChange(MoneyChange[i]));
                    }
                }
            }
        }

        /// <summary>
        /// Floats the label up 50 units over 0.8 s, then fades it out in 0.1 s. The label is then
        /// moved back, and its alpha is restored when it is shown again.
        /// </summary>
        IEnumerator CGForMoneyChange(Text t)
        {
            float startPos = t.transform.localPosition.y;
            float targePos = startPos;
            targePos += 50;
            Color c = t.color;
            c.a = 1f;
            t.color = c;
            t.transform.DOLocalMoveY(targePos, 0.8f).OnComplete(() =>
            {
                t.DOFade(0, 0.1f).OnComplete(() =>
                {
                    Vector3 p = t.transform.localPosition;
                    p.y = startPos;
                    t.transform.localPosition = p;
                });
            });
            // The coroutine waits only one frame. The tweens keep running after it ends.
            yield return new WaitForEndOfFrame();

        }


        public void HideNiu()
        {
            for (int i = 0; i < NiuBG.Count; i++)
            {
                NiuBG[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The parameter shadows the field: this.NiuNum is the image list and NiuNum holds the
        /// values.
        /// </summary>
        public void ShowNiuNum(int[] NiuNum)
        {
            for (int i = 0; i < NiuBG.Count; i++)
            {
                string NiuBGSpriteName;
                string NiuSpriteName;

                // Seat 0 uses the Big sprites and the other seats the Small ones. Exactly 1000
                // gets the gray background and anything else the red one. For example, 1007 at
                // seat 0 gives BigNiuRed with BigNiu7, and the sound for 7 plays half a second
                // later.
                if (i == 0)
                {
                    NiuBGSpriteName = NiuNum[i] == 1000 ? "BigNiuGray" : "BigNiuRed";
                    NiuSpriteName = "BigNiu" + (NiuNum[i] - 1000).ToString();
                    StartCoroutine(PlaySound(NiuNum[i] - 1000, true));
                }
                else
                {
                    NiuBGSpriteName = NiuNum[i] == 1000 ? "SmallNiuGray" : "SmallNiuRed";
                    NiuSpriteName = "SmallNiu" + (NiuNum[i] - 1000).ToString();
                    StartCoroutine(PlaySound(NiuNum[i] - 1000, false));
                }


                GetSprite(NiuBG[i], NiuBGSpriteName);
                GetSprite(this.NiuNum[i], NiuSpriteName);
                NiuBG[i].gameObject.SetActive(true);

                // Each loop pass starts both coroutines, and each one animates every seat's badge,
                // so they run once per seat.
                StartCoroutine(CGForNiuBG());
                StartCoroutine(CGForNiuNo());
            }
        }
        IEnumerator PlaySound(int Niu, bool isSelf)
        {
            yield return new WaitForSeconds(0.5f);
            FBTools_AudioPlayer.GetInstance.PlayNiuSound(Niu , isSelf);
        }

        private void GetSprite(Image image, string spriteName)
        {
            image.sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(spriteName, 0);
        }

        IEnumerator CGForNiuBG()
        {
            yield return new WaitForEndOfFrame();
            foreach (var item in NiuBG)
            {
                // Switching to a horizontal fill starting at 0 lets the background wipe in to full
                // over 0.5 s.
                item.type = Image.Type.Filled;
                item.fillMethod = Image.FillMethod.Horizontal;
                item.fillAmount = 0;
                item.DOFillAmount(1f, 0.5f).SetEase(Ease.InOutElastic);
            }

        }
        IEnumerator CGForNiuNo()
        {
            yield return new WaitForEndOfFrame();
            foreach (var item in NiuNum)
            {
                item.transform.DOScale(1.2f, 0.5f).SetEase(Ease.OutElastic);
            }
        }
    }
}
