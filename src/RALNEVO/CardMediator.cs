/*
 * Routes card events from the dispatcher to the CardView: animated dealing, instant placement of
 * cards, clearing the table, showing the previous round's cards for three seconds, and lifting
 * cards to show each hand type. AddListener and RemoveListener subscribe and unsubscribe the same
 * five handlers with the same delegates. The two lists must stay matched, or a handler keeps
 * firing after the mediator is torn down. Array payloads are read with `as`, and each handler
 * except CleanCard ignores a payload of the wrong type.
 */
using UnityEngine;
using System.Collections;

namespace RALNEVO
{
    /// <summary>
    /// CardView发牌Mediator
    /// </summary>
    public class CardMediator : MediatorBehaviour<CardView>
    {
        protected override void AddListener()
        {
            base.AddListener();
            //发牌事件
            Dispatcher.Instance.AddListener(ViewEvent.SendCard, SendCard);
            //发手牌
            Dispatcher.Instance.AddListener(ViewEvent.SendOldCard, SendOldCard);
            //清除卡牌
            Dispatcher.Instance.AddListener(ViewEvent.ClenCard, CleanCard);
            //断线重连直接显示上一局的牌
            Dispatcher.Instance.AddListener(ViewEvent.ShowAndHideCard, ShowAndHideCard);
            //推算牌形，让牌移动表现出牌型
            Dispatcher.Instance.AddListener(ViewEvent.ShowCardShape, ShowCardShape);
 }
        /// <summary>
        /// 牌型方案
        /// </summary>
        /// <param name="payload"></param>
        private void ShowCardShape(object payload)
        {
            // A null payload or one that is not an int[] leaves the cards where they are.
            int[] NiuNum = payload as int[];
            if (NiuNum != null)
            {
                view.MoveCardByNiuType(NiuNum);
            }
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
            //发牌事件
            Dispatcher.Instance.RemoveListener(ViewEvent.SendCard, SendCard);
            //发手牌
            Dispatcher.Instance.RemoveListener(ViewEvent.SendOldCard, SendOldCard);
            //清除卡牌
            Dispatcher.Instance.RemoveListener(ViewEvent.ClenCard, CleanCard);
            //断线重连直接显示上一局的牌
            Dispatcher.Instance.RemoveListener(ViewEvent.ShowAndHideCard, ShowAndHideCard);
            //推算牌形，让牌移动表现出牌型
            Dispatcher.Instance.RemoveListener(ViewEvent.ShowCardShape, ShowCardShape);
        }

        //显示上一局的牌，3秒后清除
        void ShowAndHideCard(object payload)
        {
            byte[] cardInfo = payload as byte[];
            if (cardInfo != null)
            {
                view.SendOldCard(cardInfo);

                // The delay runs on this mediator, so the cards are only cleared if this component
                // is still active three seconds later.
                StartCoroutine(HideOldCard());
            }
        }

        IEnumerator HideOldCard()
        {
            yield return new WaitForSeconds(3);
            // CleanCards destroys every child of the card pool and not only the cards shown by
            // this call, so cards dealt in those three seconds are cleared as well.
            view.CleanCards();
        }

        void CleanCard(object payload)
        {
            view.CleanCards();
        }

        void SendOldCard(object payload)
        {
            byte[] cardInfo = payload as byte[];
            if (cardInfo == null)
                return;

            view.SendOldCard(cardInfo);
        }

        void SendCard(object payload)
        {
            byte[] cardInfo = payload as byte[];
            if (cardInfo == null)
                return;

            // view.SendCard is an iterator, so its body runs only when it is driven as a coroutine
            // here; calling it directly would create no cards.
            StartCoroutine(view.SendCard(cardInfo));
        }
    }
}
