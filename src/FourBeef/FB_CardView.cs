/*
 * Deals, reveals and clears the card sprites on the table. SendCards loads the card prefab and
 * back sprite, then clones five cards for each prepared seat into CardCloneArray at seat*5+card.
 * It then tweens each clone from the origin to its target slot, and seat 0's cards also spin and
 * turn face up. Later, ShowCardsNiu and OpenAllCard raise the two cards each seat's hand value
 * points at. CardComplete turns seat 0's cards back down, and DestoryCard removes the clones.
 * Target slots come from the Card{seat}_{n} children found in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;

namespace FourBeef
{

    public class FB_CardView : MonoBehaviour
    {
        GameObject CardPrefab;
        Sprite CardBG;
        /// <summary>
        /// Slots for seats with no one prepared stay null, and later passes skip null entries.
        /// </summary>
        GameObject[] CardCloneArray = new GameObject[FBTools_Config.PLAYERNUM * FBTools_Config.PLAYERCARD];
        Transform CardParent;
        Transform CardPositionStart;
        Transform[] CardTargetPos = new Transform[FBTools_Config.PLAYERNUM * FBTools_Config.PLAYERCARD];
        /// <summary>
        /// Height, in local units, that a raised seat 0 card moves to. Other seats' cards rise to
        /// 80% of it.
        /// </summary>
        public int MoveUpDistance = 100;
        private void Awake()
        {
            FindChildren();
        }

        private void FindChildren()
        {
            FBTools_FindGameObject BaseFind = FBTools_FindGameObject.GetInstance;
            BaseFind.SetRootUI(this.transform);
            // Clones go under the sibling PaiPosition, not under this view.
            CardParent = transform.parent.Find("PaiPosition");
            CardPositionStart = BaseFind.FindComponet<Transform>("CardPositionStart");

            for (int i = 0; i < FBTools_Config.PLAYERNUM; i++)
            {
                string CardPositionName = "Card" + i.ToString() + "_";

                // Each seat's PLAYERCARD targets fill its slice of the array (seat * 5 + card).
                System.Array.Copy(BaseFind.FindManyObjects(CardPositionName, FBTools_Config.PLAYERCARD), 0, CardTargetPos, i * FBTools_Config.PLAYERCARD, FBTools_Config.PLAYERCARD);

            }
        }

        void LoadGameResourece()
        {
            CardPrefab = Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject("FB_Card", 0);
            CardBG = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite("CardBG", 0);
        }

        private void ClearArray()
        {
            CardCloneArray = null;
        }
        /// <summary>
        /// The high nibble selects the suit: 0x2A gives 2.
        /// </summary>
        private int GetPaiHua(byte byIndex)
        {
            return (byIndex & 0xF0) >> 4;
        }
        /// <summary>
        /// The low nibble is raised by one and 14 wraps to 1. So 0x0D gives 13+1=14, then 1, and
        /// 0x0C gives 13. Low nibbles 0x0E and 0x0F pass through as 14 and 15.
        /// </summary>
        private int GetPaiPoint(byte byIndex)
        {
            int iPoint = (byIndex & 0x0F);
            if ((iPoint) <= 0xD)
            {
                iPoint += 0x01;
                if (iPoint == 0x0E)											//牌值范围在1-13
                {
                    iPoint -= 13;
                }
            }
            return iPoint;
        }

        /// <summary>
        /// Each suit is offset by 16 from the previous one, so 0x2A (suit 2, point 11) gives "43".
        /// A suit above 3 logs and returns null.
        /// </summary>
        private string GetPaiName(byte byIndex)
        {
            int iHuaSe = GetPaiHua(byIndex);
            int iPoint = GetPaiPoint(byIndex);

            switch (iHuaSe)
            {
                case 0://黑桃
                    {
                        return iPoint.ToString();
                    }
                case 1://红桃
                    {
                        return (iPoint + 16).ToString();
                    }
                case 2://梅花
                    {
                        return (iPoint + 32).ToString();
                    }
                case 3://方块
                    {
                        return (iPoint + 48).ToString();
                    }
                default:
                    {
                        Debug.LogError("牌的花色有误！怎么可能为" + iHuaSe.ToString());
                        return null;
                    }
            }
        }



        /// <summary>
        /// Clones start at the world origin, squashed in height to 0.05, and SetCardCG tweens them
        /// to full size. playerPrepare must not be longer than the seat count, or the slot index
        /// runs past the array.
        /// </summary>
        private void CreateCardClone(bool[] playerPrepare)
        {
            for (int i = 0; i < playerPrepare.Length; i++)
            {
                if (playerPrepare[i])
                {
                    for (int j = 0; j < 5; j++)
                    {
                        GameObject CloneCard = Instantiate(CardPrefab);
                        CloneCard.name = "Card" + (i * 5).ToString() + "_" + j.ToString();
                        CloneCard.transform.parent = this.CardParent;
                        CloneCard.transform.position = Vector3.zero;
                        CloneCard.transform.localScale = new Vector3(0.5f, 0.05f, 1);
                        CloneCard.SetActive(true);
                        CardCloneArray[i * 5 + j] = CloneCard;
                    }
                }
            }
        }

        System.Collections.IEnumerator SetCardCG(int Index)
        {
            if (Index > 19)
            {
                Debug.LogError("播放卡片动画的时候，角标超出：index =" + Index.ToString());
                yield break;
            }

            byte[] CardData = FB_UserDataProxy.GetInstance.GetCardData();

            Vector3 Destination = CardTargetPos[Index].position;
            Vector3 CardScale;
            // Slots 0 to 4 belong to seat 0. Those cards grow larger, spin, and receive their face
            // sprite when the sequence ends, while other seats' cards stay face down.
            if(Index < 5)
            {
                CardScale = new Vector3(1.35f, 1.35f, 1);
            }
            else
            {
                CardScale = new Vector3(1.05f, 1.05f, 1);
            }
            Vector3 CardRotation = new Vector3(0, 360, 0);
            // The face sprite name is the raw card byte written as a decimal string.
            string CardSpriteName = CardData[Index].ToString();

            Sequence CardSequence = DOTween.Sequence();
            CardSequence.Append(CardCloneArray[Index].transform.DOMove(Destination, 0.5f));
            CardSequence.Join(CardCloneArray[Index].transform.DOScale(CardScale, 0.5f));
            // Each coroutine builds and starts its sequence before this wait, so all cards started
            // in one MoveCards call move together.
            if (Index >= 5)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                CardSequence.Append(CardCloneArray[Index].transform.DORotate(CardRotation, 0.2f, RotateMode.Fast));
                CardSequence.OnComplete(() =>
                {
                    CardCloneArray[Index].GetComponent<SpriteRenderer>().sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(CardSpriteName, 0);
                });
                yield return new WaitForSeconds(0.1f);
            }

        }

        private void MoveCards(bool[] playerPrepare)
        {
            // Seat 0 is dealt first, then the rest in seat order, with one card sound per card.
            if (playerPrepare[0])
            {
                for (int i = 0; i < 5; i++)
                {
                    StartCoroutine(SetCardCG(i));
                    FBTools_AudioPlayer.GetInstance.PlayCardSound();
                }
            }

            for (int i = 1; i < playerPrepare.Length; i++)
            {
                if (playerPrepare[i])
                {
                    for (int j = 0; j < 5; j++)
                    {
                        StartCoroutine(SetCardCG(i * 5 + j));
                        FBTools_AudioPlayer.GetInstance.PlayCardSound();
                    }
                }
            }
        }

        /// <summary>
        /// Resources must load before cloning, and clones must exist before MoveCards reads them.
        /// </summary>
        public void SendCards(bool[] playerPrepare)
        {
            LoadGameResourece();
            CreateCardClone(playerPrepare);
            MoveCards(playerPrepare);
        }

        public void ShowCardsNiu(int[] Niu,int[] NiuCardIndex, bool showAll)
        {
            for (int i = 0; i < Niu.Length; i++)
            {
                // Values above 1000 mean a bull hand; only seat i's two NiuCardIndex entries are
                // raised. Seat 0's entries, the first two, are absolute card slots and are raised fully.
                if (Niu[i] > 1000)
                {
                    for (int j = i * 2; j < i * 2 + 2; j++)
                    {
                        if (j < 2)
                        {
                            CardCloneArray[NiuCardIndex[j]].transform.DOLocalMoveY(MoveUpDistance, 0.3f);
                            FBTools_AudioPlayer.GetInstance.PlayCardSound();
                        }
                        else if(showAll)
                        {
                            // For seats other than 0, NiuCardIndex values are positions within the
                            // seat's five cards. For example, j=4 with NiuCardIndex[4]=3 belongs
                            // to seat 2 and gives slot 2*5+3=13.
                            int index = j / 2 * 5 + NiuCardIndex[j];
                            // A seat dealt no cards (nobody there) has no clones to raise.
                            if (CardCloneArray[index] != null)
                                CardCloneArray[index].transform.DOLocalMoveY(MoveUpDistance* 0.8f, 0.3f);
                        }
                    }
                }
                // This check sits inside the seat loop, so with showAll false the popup for seat
                // 0's value runs once per entry in Niu. A value of 1008 shows bull 8, and 1000 or
                // less shows no bull.
                if (!showAll)
                {
                    if(Niu[0]>1000)
                    {
                        PopMessageView.Instance.ShowPopMessage("牛" + (Niu[0] - 1000).ToString());
                    }
                    else
                    {
                        PopMessageView.Instance.ShowPopMessage("无牛");
                    }

                }

            }
        }

        public void OpenAllCard(byte[] cardData, int[] Niu , int[] NiuCardIndex)
        {
            // cardData is read at the same slot index, so it must cover every slot that holds a
            // clone.
            for (int i = 0; i < CardCloneArray.Length; i++)
            {
                if (CardCloneArray[i] != null)
                {
                    string CardSpriteName = cardData[i].ToString();
                    CardCloneArray[i].GetComponent<SpriteRenderer>().sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(CardSpriteName, 0);
                }
            }

            ShowCardsNiu(Niu,NiuCardIndex, true);

        }

        public void CardComplete()
        {
            // Only seat 0's five slots are turned back to the card back.
            for (int i = 0; i < 5; i++)
            {
                if (CardCloneArray[i] != null)
                {
                    CardCloneArray[i].GetComponent<SpriteRenderer>().sprite = CardBG;
                }
            }
        }

        public void DestoryCard()
        {
            // Destroyed clones then compare equal to null in Unity, so later null checks skip them
            // until SendCards refills the slots.
            foreach (GameObject card in CardCloneArray)
            {
                if (card != null)
                {
                    Destroy(card);
                }
            }
        }
    }
}
