/*
 * Shows one bet area's total and own bet with a floating change label. ShowPart takes a new
 * absolute value, finds the difference from the stored number and updates the text. It then
 * animates a green "+" or red "-" label rising and fading out. HidePart resets both numbers to
 * zero and hides both panels.
 */
using Tools;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace VelveVia
{
    public class VelveViaBetInfoItem : MonoBehaviour
    {

        /// <summary>
        /// Panels for the all-player total and the own bet; each holds a TextBetMoney and a
        /// TextAddMoney child.
        /// </summary>
        private GameObject Total;
        private GameObject Self;

        private Text TextTotalBet;
        private Text TextSelfBet;

        private Text TextTotalAddMoney;
        private Text TextSelfAddMoney;

        /// <summary>
        /// Start positions of the floating labels, saved once so every animation starts from the
        /// same spot.
        /// </summary>
        private Vector3 posTotal;
        private Vector3 posSelf;

        /// <summary>
        /// Last value shown, which ShowPart compares against. VelveViaBetAreaItem also reads
        /// SelfNum for the bet limit.
        /// </summary>
        [HideInInspector]
        public long TotalNum;
        [HideInInspector]
        public long SelfNum;

        private void Awake()
        {
            FindChild();
        }

        private void FindChild()
        {
            Total = transform.FindChild("Total").gameObject;
            Self = transform.FindChild("Self").gameObject;
            TextTotalAddMoney = Total.transform.FindChild("TextAddMoney").GetComponent<Text>(); ;
            TextTotalBet = Total.transform.FindChild("TextBetMoney").GetComponent<Text>(); ;
            TextSelfAddMoney = Self.transform.FindChild("TextAddMoney").GetComponent<Text>(); ;
            TextSelfBet = Self.transform.FindChild("TextBetMoney").GetComponent<Text>();

            posSelf = TextSelfAddMoney.transform.localPosition;
            posTotal = TextTotalAddMoney.transform.localPosition;

        }

        public void ShowPart(BetPerson person, long num)
        {

            if (person == BetPerson.self)
            {
                // Negative targets are ignored and leave the number and text unchanged.
                if (num < 0)
                {
                    return;
                }
                // An equal value only refreshes the text, with no label and without showing the
                // panel.
                if (num - SelfNum == 0)
                {
                    SelfNum = num;
                    TextSelfBet.text = UtilsTool.GetMoneyStringByLongWithSymbol(SelfNum);
                    return;
                }
                if (!Self.activeSelf)
                {
                    Self.SetActive(true);
                }
                // The difference drives the label. For example, SelfNum 100 and num 150 give "+50"
                // in green, while num 80 gives a red minus label for 20.
                long contrast = num - SelfNum;
                SelfNum = num;
                TextSelfBet.text = SelfNum.ToString();
                TextSelfBet.text = UtilsTool.GetMoneyStringByLongWithSymbol(SelfNum);
                ShowAddMoneyText(person, Self.transform, TextSelfAddMoney.gameObject, contrast);
            }
            else
            {

                if (num < 0)
                {
                    return;
                }
                if (num - TotalNum == 0)
                {
                    TotalNum = num;
                    TextTotalBet.text = UtilsTool.GetMoneyStringByLongWithSymbol(TotalNum);
                    return;
                }
                if (!Total.activeSelf)
                {
                    Total.SetActive(true);
                }
                long contrast = num - TotalNum;
                TotalNum = num;
                TextTotalBet.text = UtilsTool.GetMoneyStringByLongWithSymbol(TotalNum);
                ShowAddMoneyText(person, Total.transform, TextTotalAddMoney.gameObject, contrast);
            }
        }

        public void HidePart()
        {
            TotalNum = 0;
            SelfNum = 0;
            // The reset text is the plain "0", not the money-formatted string ShowPart writes.
            TextSelfBet.text = SelfNum.ToString();
            TextTotalBet.text = TotalNum.ToString();
            if (Total.activeSelf)
                Total.SetActive(false);
            if (Self.activeSelf)
                Self.SetActive(false);
        }

        /// <summary>
        /// When the stored number is zero, the panel is hidden again, so a drop to 0 only shows the
        /// floating label.
        /// </summary>
        private void ShowAddMoneyText(BetPerson person, Transform parent, GameObject temp, long banlance)
        {
            if (person == BetPerson.self)
            {
                if (SelfNum == 0)
                {
                    Self.SetActive(false);
                }
            }
            else
            {
                if (TotalNum == 0)
                {
                    Total.SetActive(false);
                }
            }

            if (person == BetPerson.self)
            {
                temp.transform.localPosition = posSelf;
            }
            else
            {
                temp.transform.localPosition = posTotal;
            }
            // The label is reset to its saved spot and scale before each run, so a label still
            // moving is pulled back to the start.
            temp.transform.localScale = Vector3.one;
            temp.gameObject.SetActive(true);
            // A zero balance keeps the previous text and color. ShowPart never passes zero because
            // it returns early when there is no change.
            if (banlance > 0)
            {
                temp.GetComponent<Text>().text = "+" + UtilsTool.GetMoneyStringByLongWithSymbol(banlance);
                temp.GetComponent<Text>().color = Color.green;
            }
            else if (banlance < 0)
            {
                temp.GetComponent<Text>().text = "-" + UtilsTool.GetMoneyStringByLongWithSymbol(Math.Abs(banlance));
                temp.GetComponent<Text>().color = Color.red;
            }
            // The label rises 40 units over one second and is deactivated when the tween finishes.
            temp.transform.DOLocalMoveY(temp.transform.localPosition.y + 40f, 1f).OnComplete(
                delegate() { temp.SetActive(false); });
        }

        private void OnDestroy()
        {
            Debug.Log(this.gameObject.name);
        }
    }
}
