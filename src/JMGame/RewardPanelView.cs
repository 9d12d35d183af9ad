/*
 * Shows the list of awards won in the current round and their running money total. Each
 * ViewToView_Award event adds a list entry through AwardItem.GetInstance, replays the gold spine
 * and grows the total. ClearAwardItem resets the total and empties the list. The event listener is
 * added in Init and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using EventHandleModel;
using DG.Tweening;
using Tools;
using Spine.Unity;
using Spine;

namespace JMGame
{
    public class RewardPanelView : ViewBase
    {
        private GameObject AwardItemGo;
        private Text TextWinMoney;
        private Transform ItemParent;
        private Transform Empty;
        private GameObject AwardSpine;
        /// <summary>
        /// Running sum of award money since the last ClearAwardItem; for example, awards of 300
        /// then 200 show 500.
        /// </summary>
        private long WinMoney = 0;
        private Transform Pos;

        protected override void BindGameObject()
        {
            base.BindGameObject();
            // AwardItemGo is the existing child named Item under the content parent. It, Pos and
            // Empty are passed to AwardItem.GetInstance for each award.
            ItemParent = this.Bind<Transform>(this.transform.FindChild("AwardList/Mask/Content"));
            TextWinMoney = this.Bind<Text>(this.transform.FindChild("Gold/TextGold"));
            AwardItemGo = ItemParent.FindChild("Item").gameObject;
            AwardSpine = this.Bind<Transform>(this.transform.FindChild("Gold/Spine_Benju")).gameObject;
            Pos = this.Bind<Transform>(this.transform.FindChild("AwardList/Mask/Pos"));
            Empty = this.Bind<Transform>(ItemParent.FindChild("Empty"));
        }

        protected override void Init()
        {
            base.Init();
            AddListener();
        }

        protected override void EventBind()
        {
            base.EventBind();
        }

        private void AddListener()
        {
            this.AddEventListener(GameEventID.ViewToView_Award, AwardResultFuc);
        }

        private void RemoveListener()
        {
            this.RemoveEventListener(GameEventID.ViewToView_Award, AwardResultFuc);
        }

        private void AwardResultFuc(IEvent evt)
        {
            ViewToViewAwardResult data = evt as ViewToViewAwardResult;
            LocalResourcesManager.Instance.PlayAwardAudio();
            AwardItem.GetInstance(AwardItemGo, ItemParent, Pos, Empty, data._type, data._mount);
            AwardSpine.SetActive(true);
            SkeletonGraphic skeletonTemp = AwardSpine.GetComponent<SkeletonGraphic>();
            Spine.AnimationState state = skeletonTemp.AnimationState;
            state.SetAnimation(0, "animation", false);

            WinMoney += data._money;
            TextWinMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(WinMoney);
            // Pulses the text to 1.2 scale and back over 0.4 seconds.
            TextWinMoney.transform.DOScale(1.2f,0.2f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo);
        }

        protected override void EventRemove()
        {
            base.EventRemove();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            RemoveListener();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        public void ClearAwardItem()
        {
            WinMoney = 0;
            // The reset text is a plain "0", without the symbol format used in AwardResultFuc.
            TextWinMoney.text = WinMoney.ToString();
            if (ItemParent.childCount <= 0)
            {
                return;
            }
            // Unity's Destroy takes effect at the end of the frame, so childCount and the indices
            // stay stable through this loop. The last child and any child named Empty are only
            // hidden, so they survive the clear.
            for (int i = 0; i < ItemParent.childCount; i++)
            {
                if (i == ItemParent.childCount - 1 ||ItemParent.GetChild(i).name.Equals("Empty"))
                {
                    ItemParent.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    Destroy(ItemParent.GetChild(i).gameObject);
                }
            }
        }
    }
}
