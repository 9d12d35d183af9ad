/*
 * Match information panel: on each enable it takes the current room from HallUIControl, reads
 * award, fee and player statistics saved in HNDataSave, and fills the UI texts. The join button
 * sends a join or cancel request through RoomSocket and stays disabled until HandlerJoinMatchEvent
 * gets the reply, which updates IsJoined, shows a message and restores the button. For timing
 * matches the joined state is kept locally under a key built from the user, game and room IDs:
 * BeginTime is stored on success and an empty string on withdrawal, and CheckJoined reads it back
 * on the next enable. Broadcasts update the player count tip and launch the game when the match
 * begins.
 */
using UnityEngine;
using UnityEngine.UI;
using EventHandleModel;
using ClientPlat;
using ShareData;
using Tools;
using HallEvent;
using System;
namespace HallUI
{
    /// <summary>
    /// 比赛信息面板
    /// </summary>
    public class HNMatchRoom : MonoBehaviour
    {
        #region UI对象
        Text FirstAwardText;
        Text SecondAwardText;
        Text ThirdAwardText;
        Text EntryFeeText;
        Text WinCountText;
        Text BestRankText;
        Text JoinCountText;
        Text AppliedCountText;
        Text NeedCountText;
        Button JoinButton;
        Text ButtonText;
        /// <summary>
        /// Holds the first, second and third award texts in rank order, so ShowAwardText can index
        /// them 0 to 2.
        /// </summary>
        Text[] AwardText;
        //----------------------------------------------
        IRoomInfo roomInfo;
        //------------------------------
        bool IsTimingMatch;//是否定时赛
        bool IsJoined = false;
        
        /// <summary>
        /// CheckJoined compares the locally stored time against this value, and a successful
        /// timing-match join writes it to storage.
        /// </summary>
        DateTime BeginTime;
       
         #endregion
        void Awake()
        {
            // All child lookups use fixed hierarchy paths; Transform.Find returns null for a
            // missing path, so the GetComponent call that follows then throws.
            FindChild();
        }
        void FindChild()
        {

            Transform AwardTrans = transform.Find("Info/AwardPanel/Award");
            FirstAwardText = AwardTrans.Find("First/Text").GetComponent<Text>();
            SecondAwardText = AwardTrans.Find("Second/Text").GetComponent<Text>();
            ThirdAwardText = AwardTrans.Find("Third/Text").GetComponent<Text>();
            EntryFeeText = AwardTrans.Find("Tax/Text").GetComponent<Text>();

            Transform MatchTrans = transform.Find("Info/MatchPanel/Match");
            WinCountText = MatchTrans.Find("WinCount/Text").GetComponent<Text>();
            BestRankText = MatchTrans.Find("BestRank/Text").GetComponent<Text>();
            JoinCountText = MatchTrans.Find("JoinCount/Text").GetComponent<Text>();



            AppliedCountText = transform.Find("JoinPanel/TipPanel/oneLine").GetComponent<Text>();
            NeedCountText = transform.Find("JoinPanel/TipPanel/twoLine").GetComponent<Text>();

            JoinButton = transform.Find("JoinPanel/JoinButton").GetComponent<Button>();
            // The click listener is added once in Awake, not in OnEnable, so re-enabling the panel
            // does not stack click handlers.
            JoinButton.onClick.AddListener(JoinMatch);
            ButtonText=JoinButton.transform.Find("Text").GetComponent<Text>();
            AwardText=new Text[]{FirstAwardText,SecondAwardText,ThirdAwardText};
        }
        void OnEnable()
        {
            
            // HallUIControl.Instance.CurrunRoom must be set before the panel is activated, because
            // roomInfo is dereferenced immediately.
            roomInfo = HallUIControl.Instance.CurrunRoom;
            IsTimingMatch=HNRoomRuleUtis.IsTimingContest(roomInfo.RoomRule);
            // CheckJoined only ever sets IsJoined to true, so it is cleared first.
            IsJoined = false;
            CheckJoined();
            // Init runs after CheckJoined because ShowButtonText reads IsJoined to choose the
            // label.
            Init();
            AddListener();
        }
        void Init()
        {
                ShowButtonText();
                ShowAwardText();
                EntryFeeText.text = HNDataSave.Instance.GetInt("iEntryFee").ToString();
                WinCountText.text = HNDataSave.Instance.GetInt("iChampionCount").ToString();
                BestRankText.text =  HNDataSave.Instance.GetInt("iBestRank").ToString();
                JoinCountText.text =  HNDataSave.Instance.GetInt("iJoinCount").ToString();
            // The current applicant count goes to ShowFullMatchTip, which writes it only for
            // non-timing matches.
            int PeopleNum = HNDataSave.Instance.GetInt("iConstestNum");


            ShowFullMatchTip(PeopleNum);
        }
        void ShowButtonText()
        {
            if (IsJoined)
            {
                ButtonText.text="退赛";
            }
            else
            {
                ButtonText.text="参赛";
            }
        }
        void ShowAwardText()
        {
            int[] RankAward = HNDataSave.Instance.GetIntArray("iRankAward");
            int[] AwardType = HNDataSave.Instance.GetIntArray("iAwardType");
           
            // Missing or short arrays fall back to 0, so with RankAward [100, 50] and AwardType
            // [0, 1] the three texts become "100奖券", "50金币" and "0奖券".
            for (int i = 0; i < 3; i++)
            {
                int Count = 0;
                int Type = 0;
                if (RankAward != null && RankAward.Length > i)
                {
                    Count = RankAward[i];
                }
                if (AwardType != null && AwardType.Length > i)
                {
                    Type = AwardType[i];
                }
                string text=null;
                // Type 0 gets the 奖券 suffix; any other type value gets 金币.
                if (Type == 0)
                {
                    text = Count + "奖券";
                }
                else
                {
                    text = Count + "金币";
                }
        
                AwardText[i].text =text;
            }
        }
        void ShowFullMatchTip(int PeopleNum)
        {
            // Timing matches leave both tip texts untouched.
            if (!IsTimingMatch)
            {
                AppliedCountText.text = string.Format("已有{0}名玩家报名,", PeopleNum);
                // The remaining count is the room's start threshold minus the current applicants,
                // e.g. 10 - 7 = 3. It is not clamped, so more applicants than the threshold gives
                // a negative number.
                NeedCountText.text = string.Format("还需{0}名玩家报名,比赛即可开始.", (int)roomInfo.MatchBeginPeopleCount - PeopleNum);
                NeedCountText.gameObject.SetActive(true);
            }
        }
        void JoinMatch()
        {
            if (IsJoined)
            {
                RoomSocket.Instance.RequestCancleMatch();
            }
            else
            {
                RoomSocket.Instance.RequestJoinMatch();
            }
            // The button stays disabled until HandlerJoinMatchEvent re-enables it, so no second
            // request can be clicked while one is pending.
            JoinButton.interactable = false;
        }
        void CheckJoined()
        {
            #region 从本地获取开始时间判断是否报名成功
            int UserID = GameController.Instance.UserContent.Detail.UserID;
            uint GameNameID = roomInfo.NameID;
            uint RoomID = roomInfo.RoomID;

            // Key example: user 42, game 3, room 7 gives "42_3_7". HandlerJoinMatchEvent builds
            // the same key when saving.
            string key = string.Format("{0}_{1}_{2}", UserID, GameNameID, RoomID);
            string str_time=HNDataSave.Instance.GetString(key);

            if(!string.IsNullOrEmpty(str_time))
            {
                // The stored string comes from BeginTime.ToString(). IsJoined is set only when the
                // parsed value equals BeginTime exactly.
                DateTime time=DateTime.Parse(str_time);

                if (time == BeginTime)
                {
                    IsJoined = true;
                }
            }
            #endregion
        }


        public void ShowInfo(DateTime BeginTime)
        {
     
        }
      
        #region 监听
        void AddListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Room_JoinMatch_Event, HandlerJoinMatchEvent, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Room_MatchInfoBroadcast_Event, HandlerMatchInfoBroadcastEvent, false);
        }
        void RemvoeListener()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Room_JoinMatch_Event, HandlerJoinMatchEvent);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Room_MatchInfoBroadcast_Event, HandlerMatchInfoBroadcastEvent);
            }

        }
        #endregion
        #region 事件处理
        void HandlerJoinMatchEvent(IEvent evt)
        {
            HNRoomJoinMatchEvent msg = evt as HNRoomJoinMatchEvent;
            string str = string.Empty;
            #region 本地储存
            int UserID = GameController.Instance.UserContent.Detail.UserID;
            uint GameNameID = roomInfo.NameID;
            uint RoomID = roomInfo.RoomID;

            string key = string.Format("{0}_{1}_{2}", UserID, GameNameID, RoomID);

            #endregion
            // iApplyResult 1 and 3 mark the player as joined and 2 marks a withdrawal. Codes 4 to
            // 8 only explain a refusal and leave IsJoined unchanged, and any other code shows no
            // message.
            switch (msg.res.iApplyResult)
            {
                case 1:
                    if (IsTimingMatch)
                    {
                        string time = BeginTime.ToString();
                        // Saved so that CheckJoined can restore the joined state the next time the
                        // panel is enabled.
                        HNDataSave.Instance.SetString(key,time);
                        str = string.Format("报名成功,比赛开始时间为 {0}", BeginTime.ToString());
                    }
                    else
                        str = "报名成功,等待比赛开始";
                    IsJoined = true;
                    break;
                case 2:
                    if (IsTimingMatch)
                    {
                        
                        // CheckJoined treats an empty string as not joined.
                        HNDataSave.Instance.SetString(key,string.Empty);
                    }
                    str = "退赛成功.";
                    IsJoined = false;
                    break;
                case 3:
                    str = "已经报名,无需再次报名";
                    IsJoined = true;
                    break;
                case 4:
                    str = "比赛已经开始,无法报名";
                    break;
                case 5:
                    str = "未报名,退赛失败";
                    break;
                case 6:
                    str = "比赛已经开始,无法退赛.";
                    break;
                case 7:
                    str = "达到最大报名人数,无法报名.";
                    break;
                case 8:
                    str = "金币不足,无法报名";
                    break;

            }

            if (!string.IsNullOrEmpty(str))
            {
                PopMessageView.Instance.ShowPopMessage(str);
            }
            // This runs for every reply, including unlisted codes, so the button disabled in
            // JoinMatch always comes back.
            JoinButton.interactable = true;
            ShowButtonText();
        }
        void HandlerMatchInfoBroadcastEvent(IEvent evt)
        {
          HNRoomMatchInfoBroadcastEvent msg = evt as HNRoomMatchInfoBroadcastEvent;
          // The broadcast count changes the tip only for non-timing matches; see ShowFullMatchTip.
          ShowFullMatchTip(msg.PeopleNum);
          if (msg.isBegin)
          {
              UIQuitGameControl.Instance.LaunchGame();
          }
        }
        #endregion

    }
}
