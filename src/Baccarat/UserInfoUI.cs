// 描 述 :玩家自身信息控制脚本

using UnityEngine;
using UnityEngine.UI;
using Tools;
using RoomInterface;
using EventHandleModel;


namespace Baccarat
{
	public class UserInfoUI : MonoBehaviour
	{
		public static UserInfoUI Instance;

		//自身头像
		private Image UserHeadPortraitImg;
		//自身昵称
		private Text UserNameText;
		//自身游戏币
		private Text UserGameCurrencyText;
		//自身成绩  使用自身赢的金额作为成绩
		private Text UserAchievementText;
		//自身胜率
		private Text UserHitRateText;

		private long selfLong = 0;

		void Awake()
		{
			Instance = this;
			FindUIObject();
			AddListener();
		}

		/// <summary>
		/// 查找对象组件
		/// </summary> 
		private void FindUIObject()
		{
			//取得用户头像
			Transform UserHeadPortraitTransform = transform.Find("UserHead_Img");

			if (null == UserHeadPortraitTransform)
			{
				Debug.LogError( "No Such Object");
			}

			UserHeadPortraitImg = UserHeadPortraitTransform.GetComponent<Image>();

			if (null == UserHeadPortraitImg)
			{
				Debug.LogError( "No Such  Component");
			}

			//取得用户昵称
			Transform UserNameTransform = transform.Find("UserName_Text");

			if (null == UserNameTransform)
			{
				Debug.LogError( "No Such Object");
			}

			UserNameText = UserNameTransform.GetComponent<Text>();

			if (null == UserNameText)
			{
				Debug.LogError( "No Such  Component");
			}

			//取得用户游戏币
			Transform UserGameCurrencyTransform = transform.Find("UserGameCurrency_Text");

			if (null == UserGameCurrencyTransform)
			{
				Debug.LogError( "No Such Object");
			}

			UserGameCurrencyText = UserGameCurrencyTransform.GetComponent<Text>();

			if (null == UserGameCurrencyText)
			{
				Debug.LogError("No Such  Component");
			}

			//取得用户成绩
			Transform UserAchievementTransform = transform.Find("UserAchievement_Text");

			if (null == UserAchievementTransform)
			{
				Debug.LogError( "No Such Object");
			}

			UserAchievementText = UserAchievementTransform.GetComponent<Text>();

			if (null == UserAchievementText)
			{
				Debug.LogError("No Such  Component");
			}

			//取得用户胜率
			Transform UserHitRateTransform = transform.Find("UserHitRate_Text");

			if (null == UserHitRateTransform)
			{
				Debug.LogError( "No Such Object");
			}

			UserHitRateText = UserHitRateTransform.GetComponent<Text>();

			if (null == UserHitRateText)
			{
				Debug.LogError("No Such  Component");
			}
		}

		//初始化监听函数
		private void AddListener()
		{
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationBase, GameStationWaitNextFun, false);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationBet, GameStationBetFun, false);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationSendCard, GameStationSendCardFun, false);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationShowWin, GameStationShowWinFun, false);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.UserNoteData, GameBetBack, false);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameResult, GameResultFun, false);
		}

		/// <summary>
		/// 移除监听
		/// </summary>
		private void RemoveListener()
		{
			if (HNBehaviourSingleton<EventCenter>.Instance == null)
			{
				return;
			}
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationBase, GameStationWaitNextFun);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationBet, GameStationBetFun);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationSendCard, GameStationSendCardFun);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationShowWin, GameStationShowWinFun);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.UserNoteData, GameBetBack);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameResult, GameResultFun);
		}

		private void OnDestroy()
		{
			RemoveListener();
		}

		//等待下局开始事件
		private void GameStationWaitNextFun(IEvent e)
		{
			GameStationBase_Event stationBase = (e as GameStationBase_Event);
			RoomPlayer roonPlayer = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);
			if (null == roonPlayer)
			{
				Debug.LogError( "This position has no player information");
				return;
			}
			ShowSelfInfoUI(roonPlayer.NickName, stationBase.data.i64MyMoney.ToString(), stationBase.data.i64UserWin.ToString());
		}
		//游戏场景下注消息事件
		private void GameStationBetFun(IEvent e)
		{
			GameStationBet_Event gameStationBet = (e as GameStationBet_Event);
			RoomPlayer roonPlayer = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);

			if (null == roonPlayer)
			{
				Debug.LogError( "This position has no player information");
				return;
			}

			ShowSelfInfoUI(roonPlayer.NickName, gameStationBet.data.i64MyMoney.ToString(), gameStationBet.data.i64UserWin.ToString());
		}
		//游戏场景下发牌
		private void GameStationSendCardFun(IEvent e)
		{
			GameStationSendCard_Event gameBeginWashOutData = (e as GameStationSendCard_Event);
			RoomPlayer roonPlayer = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);

			if (null == roonPlayer)
			{
				Debug.LogError( "This position has no player information");
				return;
				}

			ShowSelfInfoUI(roonPlayer.NickName, gameBeginWashOutData.data.i64MyMoney.ToString(), gameBeginWashOutData.data.i64UserWin.ToString());
		}
		//游戏场景下发牌数据
		private void GameStationShowWinFun(IEvent e)
		{
			GameStationShowWin_Event gameStationShowWin = (e as GameStationShowWin_Event);
			RoomPlayer roonPlayer = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);

			if (null == roonPlayer)
			{
				Debug.LogError( "This position has no player information");
				return;
			}

			ShowSelfInfoUI(roonPlayer.NickName, gameStationShowWin.data.i64MyMoney.ToString(), gameStationShowWin.data.i64UserWin.ToString());
		}
		//玩家下注回复
		private void GameBetBack(IEvent e)
		{
			UserNoteResult_Event data = (e as UserNoteResult_Event);

			RoomPlayer roonPlayer = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);

			if (null == roonPlayer)
			{
				Debug.LogError( "This position has no player information");
				return;
			}

			if (data.data.byDeskStation == GameLogicTable.Instance.MySeatNo)
			{
				selfLong -= data.data.i64Money;
				UserGameCurrencyText.text = selfLong.ToString();
			}
		}
		//玩家结算回复
		private void GameResultFun(IEvent e)
		{
			GameResult_Event data = (e as GameResult_Event);
			RoomPlayer roonPlayer = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);
			if (null == roonPlayer)
			{
				Debug.LogError( "This position has no player information");
				return;
			}

			ShowSelfInfoUI(roonPlayer.NickName, data.data.i64UserMoney.ToString() , data.data.i64UserWin.ToString(), ((int)(data.data.fUserPercent * 100)).ToString() + "%", -1 );
		}

		//显示自身信息
		private void ShowSelfInfoUI(string NickName, string selfMoney, string winMoney, string rate = "0.00%", int imageID = -1)
		{
			UserNameText.text = NickName;
			UserGameCurrencyText.text = selfMoney;
			UserAchievementText.text = winMoney;
			UserHitRateText.text = rate;
			selfLong = long.Parse(selfMoney);
		}

		public long GetSelfMoney
		{
			get
			{
				return selfLong;
			}
		}

		public string GetSelfName
		{
			get
			{
				return UserNameText.text;
			}
		}
	}
}
