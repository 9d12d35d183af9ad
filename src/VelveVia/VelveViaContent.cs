/*
 * Keeps the client-side state for one VelveVia table and turns server game events into config
 * changes, UI updates and further events. The constructor builds myBetInfo and myInfo, then Init
 * subscribes every handler to the shared EventCenter and creates the player collections; Dispose
 * must run to unsubscribe them. The round handlers (wait, begin, bet window, finish) write timers,
 * bet values, multipliers and limits into GameConfig.Instance, update myInfo, whose setters raise
 * their own events, and fill the bet bar reached through VelveViaController.Instance. RequestBet
 * sends bets out, and ShowBetResult applies the server's answer, comparing it with
 * GameConfig.Instance.iBetNumbers as the last known own stakes.
 */
using UnityEngine;
using System.Collections.Generic;
using EventHandleModel;
using Tools;

namespace VelveVia{
    /// <summary>
    /// 存放数据，处理逻辑
    /// </summary>
    public class VelveViaContent : GameContent
    {
		/// <summary>
		/// Chip size currently selected; RequestBet uses its int value as the index into
		/// GameConfig.Instance.iBetValue, and ShowBetResult raises no chip event while it is
		/// BetType.NULL.
		/// </summary>
		public BetType betType;
		public BetArea betArea;
		public BetPerson betPerson;
		/// <summary>
		/// 本人投注相关数据
		/// </summary>
		public VelveViaMyBetInfo myBetInfo;
		/// <summary>
		/// 本人相关信息
		/// </summary>
		public VelveViaMyInfo myInfo;
		/// <summary>
		/// 本世界相关用户信息
		/// </summary>
		public Dictionary<int,PlayerInfoData> PlayerList;
		/// <summary>
		/// 本世界相关用户ID
		/// </summary>
		public List<int> playerID;

		/// <summary>
		/// Creates myBetInfo and myInfo before Init subscribes the handlers, several of which write
		/// to myInfo; each instance subscribes its own handlers, so each needs its own Dispose.
		/// </summary>
		public VelveViaContent()
        {
			myBetInfo = new VelveViaMyBetInfo();
			myInfo = new VelveViaMyInfo();
			Init();
        }

		private void Init () {
			AddListener ();
			// PlayerList and playerID are kept in step by the join and leave handlers: one is a
			// lookup keyed by user ID and the other a plain list of the same IDs.
			PlayerList = new Dictionary<int,PlayerInfoData>();
			playerID = new List<int>();
		}

		/// <summary>
		/// 请求下注
		/// </summary>
		public void RequestBet(int itype)
		{
			GameXiaZhuRsp xz = new GameXiaZhuRsp();
			xz.iType = itype;
			// Types 11 and 12 go out with no stake amount; any other type sends the configured bet
			// value for the selected chip, e.g. betType with int value 2 sends iBetValue[2].
			if (itype != 11 && itype != 12)
				xz.iNoteNum = GameConfig.Instance.iBetValue[(int)betType];
			// Nothing local changes here; money and stakes are only updated when the result event
			// reaches ShowBetResult.
			GameLogicTable.Instance.SendData(ProtocolID.ASS_XIAZHU_RESULT, xz);
		}

		private void AddListener() {
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (GameEventID.Game_wait, Gamewaitshow);//game wait
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (GameEventID.Game_XiaZhuResultBack, ShowBetResult);//bet result
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (GameEventID.Game_Handoff, ShowChipText);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (GameEventID.Game_Begin, GameBeginXizhu);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (GameEventID.Game_NoneRepeat, ShowRepeatResult);//rsp no repeat
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (GameEventID.Game_PondResult, UpdataPondResult);//update pond result
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (GameEventID.Game_Xia_Zhu, GameXiazhuBack);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (GameEventID.Game_Show_Result, ShowAnimation);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (GameEventID.Game_finish, GamefinishStation);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (GameEventID.Game_End_Msg, GameFinish);//client receive state result
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (GameEventID.Game_UserJion, GameUserJoinFun);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener (HallEvent.HNHallEventID.Room_User_Up_Event, GameUserUpFun);
		}
		private void RemoveListener() {
			// Guards the teardown order: if EventCenter is already gone, nothing is unsubscribed.
			if (HNBehaviourSingleton<EventCenter>.Instance == null) 
			{
				Debug.Log ("EventCenter is Null!!!");
				return;
			}
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (GameEventID.Game_wait, Gamewaitshow);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (GameEventID.Game_XiaZhuResultBack, ShowBetResult);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (GameEventID.Game_Handoff, ShowChipText);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (GameEventID.Game_Begin, GameBeginXizhu);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (GameEventID.Game_NoneRepeat, ShowRepeatResult);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (GameEventID.Game_PondResult, UpdataPondResult);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (GameEventID.Game_Xia_Zhu, GameXiazhuBack);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (GameEventID.Game_Show_Result, ShowAnimation);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (GameEventID.Game_finish, GamefinishStation);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (GameEventID.Game_End_Msg, GameFinish);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (GameEventID.Game_UserJion, GameUserJoinFun);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener (HallEvent.HNHallEventID.Room_User_Up_Event, GameUserUpFun);
		}

		/// <summary>
		/// 更新奖池
		/// </summary>
		private void UpdataPondResult(IEvent evt)
		{
			GameUpdatePondResult GUPR = evt as GameUpdatePondResult;
			// A stored pond of 0 counts as the first update, which only stores the value (and sets
			// myInfo.iPond) without raising the update event.
			if (GameConfig.Instance.iPond == 0)
			{
				GameConfig.Instance.iPond = GUPR.data.i64Pond;
				myInfo.iPond = GUPR.data.i64Pond;
			}
			else
			{
				// The event is raised before the assignment so it carries both the new pond and
				// the previous one; e.g. pond 500 followed by 800 raises (800, 500) and then
				// stores 800.
				HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CTVUpdatePondResult(GUPR.data.i64Pond,GameConfig.Instance.iPond));
				GameConfig.Instance.iPond = GUPR.data.i64Pond;
			}
		}

		public void GameXiazhuBack(IEvent evt)
		{
			GoldSharkAudioManager.instance.StopAllMusic();
			GoldSharkAudioManager.instance.PlayBeginBetAudio();
			GoldSharkAudioManager.instance.PlayWaitAudio();
			GameXiaZhu GXZ = evt as GameXiaZhu;
			// turnTableState 1 is also set by Gamewaitshow, while GameBeginXizhu sets 0 and
			// GamefinishStation sets 4.
			GameConfig.Instance.turnTableState = 1;
			GameConfig.Instance.ChangeState = false;
		}

		/// <summary>
		/// 显示结果动画
		/// </summary>
		public void ShowAnimation(IEvent evt)
		{
			GameShowResult GSR = evt as GameShowResult;
			if (GameConfig.Instance.iEndAnimal == (int)DirctorPoint.BIG_RIGHT_10_POINT || GameConfig.Instance.iEndAnimal == (int)DirctorPoint.SMALL_RIGHT_10_POINT)
			{
				if (GameConfig.Instance.iEndAnimal == (int)DirctorPoint.BIG_RIGHT_10_POINT)
				{

				}
				else if (GameConfig.Instance.iEndAnimal == (int)DirctorPoint.SMALL_RIGHT_10_POINT)
				{

				}
			}
		}


		public void Gamewaitshow(IEvent evt)
		{
			GoldSharkAudioManager.instance.PlayBetAudio();
			GameStationWait gs = evt as GameStationWait;
			// Rebuilds the table from a wait-state snapshot: timer, money, bet values, history,
			// multiplier, single-bet limit and every region's stakes.
			GameConfig.Instance.TimerTotal = gs.data.ab.itime;

			GameConfig.Instance.turnTableState = 1;
			GameConfig.Instance.ChangeState = false;
			GameConfig.Instance.iMoney = gs.data.iMyMoney;
			GameConfig.Instance.iBetValue = gs.data.ab.iBetValue;
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CTVBetValueChangeResult(gs.data.ab.iBetValue));
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CTVHistoryResult(gs.data.ab.iHistory));
			// The loop runs over iOwnNotes.Length but also reads iAllNotes at the same index, so
			// both arrays must be at least that long; zero stakes are skipped, leaving those slots
			// in the bar as they were.
			for (int i = 0; i < gs.data.ab.iOwnNotes.Length; i++)
			{
				if (gs.data.ab.iOwnNotes[i] != 0)
					VelveViaController.Instance.betInfoBar.SetBetInfoTrue(i, BetPerson.self, gs.data.ab.iOwnNotes[i]);
				if (gs.data.ab.iAllNotes[i] != 0)
					VelveViaController.Instance.betInfoBar.SetBetInfoTrue(i, BetPerson.total, gs.data.ab.iAllNotes[i]);
			}
			myInfo.iMoney = gs.data.iMyMoney;
			GameConfig.Instance.imultiplying = gs.data.ab.imultiplying;
			GameConfig.Instance.iSingleBetLimit = gs.data.ab.iSingleNoteLimit;
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CTVRateResult(gs.data.ab.imultiplying));
		}

		public void ShowBetResult(IEvent evt)
		{
			GameXiaZhuResultBack GXZR = evt as GameXiaZhuResultBack;
			// An error flag whose text is "1" shows the personal-limit popup and returns, leaving
			// money, stakes and totals untouched.
			if (GXZR.data.bError.ToString() == "1")
			{
				PopMessageView.Instance.ShowPopMessage("下注不能超过个人下注限制！",3);
				return;
			}
			// Responses for other seats are ignored entirely, including their per-region totals.
			if (GXZR.data.bDeskStation == GameLogicTable.Instance.MySeatNo)
			{
				myInfo.iMoney = GXZR.data.iUserMoney;
				bool hasBets = true;
				// For type 11, if every own stake is zero only a popup is shown; otherwise each
				// region whose own stake differs from the stored one is redrawn through the
				// six-argument SetBetInfoTrue, and all totals are redrawn.
				if (GXZR.data.iType == 11)
				{
					hasBets = false;
					for (int j = 0; j < GXZR.data.iOwnNotes.Length; j++)
					{
						if (GXZR.data.iOwnNotes[j] != 0)
						{
							hasBets = true;
							break;
						}
					}
					if (hasBets == false)
					{
						PopMessageView.Instance.ShowPopMessage("上一局无下注数据！",3);
					}
					else
					{
						for (int i = 0; i < GXZR.data.iNotebyregion.Length; i++)
						{
							if (GXZR.data.iOwnNotes[i] != GameConfig.Instance.iBetNumbers[i])
								VelveViaController.Instance.betInfoBar.SetBetInfoTrue (1, null, GXZR.data.iType, i, BetPerson.self, GXZR.data.iOwnNotes [i]);
							VelveViaController.Instance.betInfoBar.SetBetInfoTrue(i, BetPerson.total, GXZR.data.iNotebyregion[i]);
						}
					}
				}
				else
				{
					// For each region, the own stake is redrawn only if it changed from
					// iBetNumbers, and when the new stake is nonzero a chip event for that region
					// and the current betType follows; totals are always redrawn. Example: stored
					// 0 and response 100 on region 3 redraw region 3 and raise
					// VTVChipResult(false, 3, betType).
					for (int k = 0; k < GXZR.data.iNotebyregion.Length; k++)
					{
						// hasBets is always true on this branch and the seat was checked above, so
						// only the changed-stake test matters.
						if (GXZR.data.iOwnNotes[k] != GameConfig.Instance.iBetNumbers[k] && hasBets && GXZR.data.bDeskStation == GameLogicTable.Instance.MySeatNo)
						{
							VelveViaController.Instance.betInfoBar.SetBetInfoTrue(k, BetPerson.self, GXZR.data.iOwnNotes[k]);
							if (GXZR.data.iOwnNotes[k] != 0 && betType != BetType.NULL)
							{
								HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new VTVChipResult(false, k, (int)betType));
							}
						}
						VelveViaController.Instance.betInfoBar.SetBetInfoTrue(k, BetPerson.total, GXZR.data.iNotebyregion[k]);
					}
				}
				// Stored only after the comparisons above, so the next response is compared
				// against this one's own stakes.
				GameConfig.Instance.iBetNumbers = GXZR.data.iOwnNotes;

			}
		}
		public void ShowChipText(IEvent evt)
		{
			GameChangeChipBack GCCB = evt as GameChangeChipBack;
		}

		public void GameBeginXizhu(IEvent evt)
		{
			GoldSharkAudioManager.instance.PlayBackgroundAudio();
			GameBegin GB = evt as GameBegin;
			// Starts a round: hides the win panel, pushes the new bet values, timer, multiplier
			// and limit, resets the chips, and clears the bar and stored stakes so the first
			// ShowBetResult compares against zeros.
			GameConfig.Instance.turnTableState = 0;
			GameConfig.Instance.ChangeState = false;
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new SecondaryWinPanelResult(false));
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CTVBetValueChangeResult(GB.data.iBetValue));
			GameConfig.Instance.TimerTotal = GB.data.itime;
			GameConfig.Instance.imultiplying = GB.data.imultiplying;
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CTVRateResult(GB.data.imultiplying));
			GameConfig.Instance.iSingleBetLimit = GB.data.iSingleNoteLimit;
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new VTVChipResult(true));
			myInfo.iMoney = GB.data.iMyMoney;
			VelveViaController.Instance.betInfoBar.ClearBetInfo();
			// Exactly 11 entries are reset, so iBetNumbers must hold at least 11.
			for (int i = 0; i < 11; i++)
			{
				GameConfig.Instance.iBetNumbers[i] = 0;
			}
		}

		public void ShowRepeatResult(IEvent evt)
		{
			Debug.Log("111");
			PopMessageView.Instance.ShowPopMessage("当前无可用重复数据",1);
		}

		/// <summary>
		/// 游戏结束
		/// </summary>
		private void GameFinish(IEvent evt)
		{
			GameEnd ge = evt as GameEnd;
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CTVStartResult(false));
			// An iWinType of -1 skips the win panel; money, win score and history are updated
			// either way.
			if (ge.data.iWinType != -1)
			{
				HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new SecondaryWinPanelResult(true, ge.data.iWinType, ge.data.iRealMoney , ge.data.iAnimalType));
			}
			myInfo.iMoney = ge.data.i64UserMoney;
			// The iWinScore setter raises its event only when the value changes, so an unchanged
			// result raises nothing.
			myInfo.iWinScore = ge.data.iRealMoney;
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CTVHistoryResult(ge.data.iHistory));
		}

		/// <summary>
		/// 游戏结束，更新状态
		/// </summary>
		public void GamefinishStation(IEvent evt)
		{
			GoldSharkAudioManager.instance.PlayBackgroundAudio();
			
			GameFinishState gs = evt as GameFinishState;

			GameConfig.Instance.iBetValue = gs.data.ab.iBetValue;
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CTVBetValueChangeResult(gs.data.ab.iBetValue));

			// Marks the finished phase; unlike the wait handler, this snapshot does not update
			// money.
			GameConfig.Instance.turnTableState = 4;

			myInfo.iWinScore = gs.data.iRealMoney;
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CTVHistoryResult(gs.data.ab.iHistory));
			GameConfig.Instance.iSingleBetLimit = gs.data.ab.iSingleNoteLimit;
			GameConfig.Instance.imultiplying = gs.data.ab.imultiplying;
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CTVRateResult(gs.data.ab.imultiplying));
			for (int i = 0; i < gs.data.ab.iOwnNotes.Length; i++)
			{
				if (gs.data.ab.iOwnNotes[i] != 0)
					VelveViaController.Instance.betInfoBar.SetBetInfoTrue(i, BetPerson.self, gs.data.ab.iOwnNotes[i]);
				if (gs.data.ab.iAllNotes[i] != 0)
					VelveViaController.Instance.betInfoBar.SetBetInfoTrue(i, BetPerson.total, gs.data.ab.iAllNotes[i]);
			}
		}

		/// <summary>
		/// 用户进入
		/// </summary>
		private void GameUserJoinFun(IEvent evt)
		{
			GameUserJionResult GUJR = evt as GameUserJionResult;
			PlayerInfoData item = new PlayerInfoData ();
			// Our own user and users already listed are skipped, so PlayerList.Add never meets a
			// duplicate key and playerID gets no repeats.
			if (GUJR.data.UserId == GameLogicTable.Instance.myInfo.UserID)
				return;
			if (PlayerList.ContainsKey (GUJR.data.UserId))
				return;
			item.userID = GUJR.data.UserId;
			item.logoID = GUJR.data.bLogoID;
			item.nickName = HNNetToolKit.Instance.SbyteArrayToString (GUJR.data.szName);
			item.money = GUJR.data.Money;
			PlayerList.Add (GUJR.data.UserId, item);
			playerID.Add (GUJR.data.UserId);
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CTVAddPlayerResult(item));
		}

		/// <summary>
		/// 用户离开
		/// </summary>
		private void GameUserUpFun(IEvent evt)
		{
			HallEvent.HNRoomUserUpEvent GURUE = evt as HallEvent.HNRoomUserUpEvent;
			// Users not in PlayerList, which includes our own user since the join handler never
			// adds it, are ignored.
			if (!PlayerList.ContainsKey (GURUE.UserID))
				return;
			PlayerList.Remove (GURUE.UserID);
			playerID.Remove (GURUE.UserID);
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CTVRemovePlayerResult(GURUE.UserID));
		}

		/// <summary>
		/// 资源释放
		/// </summary>
		public override void Dispose()
        {
			// Removes every subscription made by AddListener; without this the EventCenter would
			// keep calling this instance's handlers.
			base.Dispose();
			RemoveListener();
		}
    }
}
