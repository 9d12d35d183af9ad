/*
 * One of the three online-time reward slots. It stores the config id and slot index it stands for,
 * shows whether the slot is still timing, ready or already claimed, and sends a claim when pressed
 * while ready. All slots listen to the same reply event and keep only replies matching both their
 * id and index. The reward icon bobs while shown, and a ready slot adds a MoneyShake to its button
 * image. On success the slot switches to claimed, sets the player's money to the server's total
 * and stops listening.
 */
using System;
using EventHandleModel;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientPlat;
using HallEvent;

namespace HallUI
{


    public class QuestRewardItem : MonoBehaviour
    {
        #region data
        public enum RewardState
        {
            TimeNotEnough = 0,
            CanGet,
            HadRecieve
        };
        public int id;
        public int rewardIndex;
        public int rewardGold;
        public RewardState state;
        #endregion

        #region UI
        Vector3 ButtonStartPos;
        Transform Button;
        Transform Reward;
        Transform CheckMark;
        Transform TextTime;
        Transform TextGetReward;
        Text TextRewardCount;
        Tween moveAnime;
        #endregion
        #region unity cycle

        void Awake()
        {
            Button = this.transform.Find("Button");
            Reward = this.transform.Find("Reward");
            CheckMark = Button.Find("CheckMark");
            TextTime = Button.Find("TextTime");
            TextGetReward = Button.Find("TextGetReward");
            TextRewardCount = Reward.Find("Text").GetComponent<Text>();
            // Start position of the icon, kept so each SetView restarts the bobbing from the same
            // spot.
            ButtonStartPos = Reward.transform.localPosition;
            // OnClick is bound once in Awake rather than on each enable, so it stays bound across
            // disable.
            this.GetComponentInChildren<Button>().onClick.AddListener(OnClick);
        }

        void OnEnable()
        {
            EventCenter.Instance.AddEventListener(HNHallEventID.Online_Reward_Event, OnRecieveClickEvt);
        }

        void OnDisable()
        {
            // Kills the bobbing tween so it does not keep running while the slot is hidden.
            if (moveAnime != null)
            {
                moveAnime.Kill();
            }
            moveAnime = null;
            RemoveBind();
        }

        void RemoveBind()
        {
            if (EventCenter.Instance != null)
            {
                EventCenter.Instance.RemoveEventListener(HNHallEventID.Online_Reward_Event, OnRecieveClickEvt);
            }
        }
        #endregion

        /// <summary>
        /// A claimed flag of 1 wins over time. Otherwise, time below the threshold means not yet,
        /// and equal or more means ready. For example, flag 0 with current 25 and total 30 gives
        /// TimeNotEnough, while current 30 gives CanGet.
        /// </summary>
        public static RewardState GetRewardSate(int state, int current, int total)
        {
            if (state == 1)
            {
                return RewardState.HadRecieve;
            }
            if (current < total)
            {
                return RewardState.TimeNotEnough;
            }
            return RewardState.CanGet;
        }
        // Use this for initialization
        void Start()
        {

        }

        public void Init(int id, int index, int reward, RewardState state, int time)
        {
            this.id = id;
            this.rewardIndex = index;
            this.state = state;
            this.rewardGold = reward;
            // The label shows the threshold in minutes. SetView replaces this text with a ready
            // label when the slot can be claimed.
            this.TextTime.GetComponent<Text>().text = time + "分钟";
            SetView();
        }

        void SetView()
        {
            Reward.localPosition = ButtonStartPos;
            // The icon bobs 15 units above its start in 0.4 s and back, looping forever with Yoyo.
            // The random delay of 0 to 0.4 s keeps the three slots from moving in step.
            moveAnime = Reward.DOLocalMoveY(ButtonStartPos.y + 15, 0.4f).SetDelay(UnityEngine.Random.Range(0.0f, 0.4f)).SetLoops(-1, LoopType.Yoyo);
            moveAnime.Restart(true);
            TextRewardCount.text = rewardGold + "金币";
            switch (state)
            {
                case RewardState.TimeNotEnough:
                    CheckMark.gameObject.SetActive(false);
                    TextTime.gameObject.SetActive(true);
                    TextGetReward.gameObject.SetActive(false);
                    break;
                case RewardState.CanGet:
                    CheckMark.gameObject.SetActive(false);
                    TextTime.GetComponent<Text>().text = "可领取";
                    TextTime.gameObject.SetActive(true);
                    TextGetReward.gameObject.SetActive(false);
                    // The shake component is added only if it is missing, so repeated SetView
                    // calls leave one MoneyShake on the image.
                    if (Button.Find("Image").gameObject.GetComponent<MoneyShake>() == null)
                    {
                        Button.Find("Image").gameObject.AddComponent<MoneyShake>();
                    }
                    break;
                case RewardState.HadRecieve:
                    CheckMark.gameObject.SetActive(true);
                    TextTime.gameObject.SetActive(false);
                    TextGetReward.gameObject.SetActive(true);
                    if (Button.Find("Image").gameObject.GetComponent<MoneyShake>() != null)
                    {
                        // The image's tweens are killed without completing before the component is
                        // destroyed, so the rotation stops where it is.
                        Button.Find("Image").DOKill(false);
                        GameObject.Destroy(Button.Find("Image").GetComponent<MoneyShake>());
                    }
                    break;
                default:
                    break;
            }
        }

        void OnClick()
        {
            switch (state)
            {
                case RewardState.TimeNotEnough:
                    // When time is not reached, the slot only shows a message and sends nothing.
                    PopMessageView.Instance.ShowPopMessage("当前时间还不够领取奖励哦", 1f);
                    break;
                case RewardState.CanGet:
                    // Sends the config id and slot index, the same pair the reply is matched on.
                    QuestSocket.Instance.GetOnLineReward(this.id, this.rewardIndex);
                    break;
                case RewardState.HadRecieve:
                    break;
                default:
                    break;
            }
        }

        void OnRecieveClickEvt(IEvent evt)
        {
            MSG_SC_ONLINEREWARD reward = ((evt as HallEvent.OnLineRewardEvent)).reward;
            int errorCode = ((evt as HallEvent.OnLineRewardEvent)).errorCode;
            // Every slot receives each reply; only the slot whose id and index both match goes on.
            if (reward.id != id || reward.index != rewardIndex)
            {
                return;
            }
            //1:领取金币异常，2:今天不可能再领取 3：该奖励已领取 4：该奖励时间还未到
            switch (errorCode)
            {
                // Code 0, and any code outside 1 to 4, falls through to success. Codes 1 to 4 show
                // a message and return while still listening, so the slot can be pressed again.
                case 0:
                    break;
                case 1:
                    PopMessageView.Instance.ShowPopMessage("领取金币异常", 1f);
                    return;
                case 2:
                    PopMessageView.Instance.ShowPopMessage("今天不可能再领取", 1f);
                    return;
                case 3:
                    PopMessageView.Instance.ShowPopMessage("该奖励已领取", 1f);
                    return;
                case 4:
                    PopMessageView.Instance.ShowPopMessage("该奖励时间还未到", 1f);
                    return;
                default:
                    break;
            }
            this.state = RewardState.HadRecieve;
            this.SetView();
            // Money is set to the server's total rather than increased by the reward.
            GameController.Instance.UserContent.Detail.Money = reward.totalGold;
            EventCenter.Instance.TriggerEvent(new HallEvent.HNBankOpenEvent());
            PopRewardWindow001.Instance.SetRewardDetail(reward.rewardGold, 0);
            string message = "你收到了金币x" + reward.rewardGold;
            PopMessageView.Instance.ShowPopMessage(message, 1f);
            // Stops listening once the reward is claimed; OnEnable binds the listener again the
            // next time the slot is shown.
            RemoveBind();
        }
    }
}
