/*
 * Keeps the cached wealth and profit leaderboards and handles player-detail lookups for the rank
 * screen. Requests go out through ModuleContent.SendData. The server answers with a stream of
 * packets, each carrying one row, which the bound handlers decode and append to Wealth or Profit
 * in arrival order. A closing packet then raises an event that tells RankView to draw the list. A
 * detail lookup is answered by one packet, which is decoded and forwarded as a RankGetUserInfo
 * event. The three handlers are bound in the constructor and unbound in Dispose, so each id pair
 * in Init must have a matching pair there.
 */
using Common;
using System;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UserInterface;
using CellInteraction;
using EventHandleModel;

	namespace HallInterface {
		
		/// <summary>
		/// 排行榜类
		/// </summary>
		public class RankContent : GameContent
		{
			/// <summary>
			/// Rows are kept in arrival order, and each row's _rankIndex is its position plus one.
			/// The list must be cleared before a new request, or numbering continues from the old
			/// count.
			/// </summary>
			public List<RankItemData> Wealth = new List<RankItemData>();//财富排行榜
			public List<RankItemData> Profit = new List<RankItemData>();//盈利排行榜
			/// <summary>
			/// 构造函数
			/// </summary>
			public RankContent()
			{
				Init();
			}
			
			/// <summary>
			/// 初始化并绑定协议处理函数
			/// </summary>
			private void Init()
			{
				// Both ranking handlers share the main id MDM_GP_PAIHANGBANG and are told apart
				// only by the sub id, which is what sends wealth rows to Wealth and profit rows to
				// Profit.
				ModuleContent.AddProcess(RankProtocalID.MDM_GP_PAIHANGBANG, RankProtocalID.ASS_GP_PAIHANGBANG_EX, WealthRequestLsiten);
				ModuleContent.AddProcess(BankContentProtocalID.MDM_GP_GET_USER, BankContentProtocalID.ASS_GP_GET_USER_BYID, GetUserInfoLsiten);
				ModuleContent.AddProcess(RankProtocalID.MDM_GP_PAIHANGBANG, RankProtocalID.ASS_GP_USER_WIN_RANKING, ProfitRequestLsiten);
			}
			
			/// <summary>
			/// 释放脚本时，释放协议绑定
			/// </summary>
			public override void Dispose()
			{
				base.Dispose();
				// Each RemoveProcess pair mirrors an AddProcess pair in Init, so these handlers
				// stop firing once this content is disposed.
				ModuleContent.RemoveProcess(RankProtocalID.MDM_GP_PAIHANGBANG, RankProtocalID.ASS_GP_PAIHANGBANG_EX);
				ModuleContent.RemoveProcess(BankContentProtocalID.MDM_GP_GET_USER, BankContentProtocalID.ASS_GP_GET_USER_BYID);
				ModuleContent.RemoveProcess(RankProtocalID.MDM_GP_PAIHANGBANG, RankProtocalID.ASS_GP_USER_WIN_RANKING);
			}
			
			/// <summary>
			/// 重写基类方法，当操作进入该类时，创建并返回RankView
			/// </summary>
			/// <param name="o"></param>
			/// <returns></returns>
			public override UIPageBase RequestEnter(object o)
			{
				// The argument is not used; each entry builds or reshows the page and starts a
				// fresh wealth request.
				return CreateRankView();
			}
			
			/// <summary>
			/// 创建并返回RankView排行榜视图类
			/// </summary>
			/// <returns></returns>
			private UIPageBase CreateRankView()
			{
				// Reuses the page already registered with gameController if there is one;
				// otherwise it loads the page from the prefab path and registers it, so later
				// entries only call Show.
				RankView page = gameController.GetPage<RankView>();
				if(page == null)
				{
					page = UIPageBase.Create<RankView>("UIPrefabs/RankUI");
					gameController.AddPage<RankView>(page);
				}
				else
				{
					page.Show();
				}
				// Asks for 30 wealth rows with type 0 on every entry. This also clears Wealth, so
				// the list shown is fetched again rather than taken from the cache.
				RequestWealthList(30,0);
				return page;
			}

			/// <summary>
			/// 请求财富排行榜，Count：请求的数量，Type：请求的类型
			/// </summary>
			/// <param name="Count"></param>
			public void RequestWealthList(int Count, int Type)
			{
					// Clearing here restarts rank numbering at 1 for the rows that answer this
					// request.
					Wealth.Clear ();
					MSG_GP_PaiHangBang_In P = new MSG_GP_PaiHangBang_In ();
					P.count = Count;
					P.type = Type;
					ModuleContent.SendData (RankProtocalID.MDM_GP_PAIHANGBANG, RankProtocalID.ASS_GP_PAIHANGBANG_EX, P);
			}
	
			/// <summary>
			/// 请求盈利周榜，也同时更新了总榜
			/// </summary>
			public void RequestProfitList(int Count, int Type)
			{
				// Same pattern as RequestWealthList, but on sub id ASS_GP_USER_WIN_RANKING, so the
				// answer reaches ProfitRequestLsiten and fills Profit.
				Profit.Clear();
				MSG_GP_PaiHangBang_In P = new MSG_GP_PaiHangBang_In();
				P.count = Count;
				P.type = Type;
				ModuleContent.SendData(RankProtocalID.MDM_GP_PAIHANGBANG, RankProtocalID.ASS_GP_USER_WIN_RANKING, P);

			}

			/// <summary>
			/// Reads the signed-in player's details from UserContent on each access. RankView
			/// compares its UserID with each row's _userID to find the player's own rank.
			/// </summary>
			public UserInfo userInfo
			{
				get
				{
					return gameController.GetContent<UserContent>().Detail;
				}
			}
			/// <summary>
			/// 请求玩家信息
			/// </summary>
			/// <param name="userID"></param>
			public void RequestPlayerInfo(int userID)
			{
				// RankItem buttons call this with the row's _userID. The answer arrives in
				// GetUserInfoLsiten and is forwarded as a RankGetUserInfo event.
				MSG_GP_CS_GetUserInfo P = new MSG_GP_CS_GetUserInfo();
				P.userID = userID;
				ModuleContent.SendData(BankContentProtocalID.MDM_GP_GET_USER, BankContentProtocalID.ASS_GP_GET_USER_BYID, P);
			}
			
			/// <summary>
			/// 排行榜协议处理函数，主要用于获取财富排行榜、盈利排行榜
			/// </summary>
			/// <param name="package"></param>
			private void WealthRequestLsiten (IProtocol package) 
			{
				// The handle code tells row packets apart from the end-of-list packet; any other
				// code falls through the switch and is ignored.
				uint iHandCode = ((INetHead)package).HandleCode;
				byte[] bytes = package.GetData();
				//ROOM 请求排行榜做判断
				switch (iHandCode) 
				{
					//请求排行榜信息
				case 9:
					MSG_GP_MoneyPaiHangBang_Item_Ex MP_ListItem = new MSG_GP_MoneyPaiHangBang_Item_Ex ();	
					// A packet whose length does not fit MSG_GP_MoneyPaiHangBang_Item_Ex is
					// dropped without adding a row. Later rows then take the rank number the
					// dropped row would have had.
					if(!HNNetToolKit.Instance.AssertSize (bytes.Length, MP_ListItem.GetType ()))
					{
						return;
					}
					MP_ListItem = (MSG_GP_MoneyPaiHangBang_Item_Ex)HNNetToolKit.Instance.BytesToStruct (bytes, MP_ListItem.GetType ());
					RankItemData itemData = new RankItemData ();//数据分装 
					// The rank comes from arrival order, not from the packet. For example, with 2
					// rows already stored, this row gets rank 3.
					itemData._rankIndex = Wealth.Count+1;//排名
					itemData._playerHeadIcon = MP_ListItem.iLogoID;//玩家头像
					itemData._playerName = HNNetToolKit.Instance.SbyteArrayToString(MP_ListItem.nickName);//玩家昵称
					itemData._userID = MP_ListItem.iUserID;//玩家ID
					itemData._playerSignature = HNNetToolKit.Instance.SbyteArrayToString(MP_ListItem.signTxt);//玩家签名
					// The money amount is stored already formatted as text, so RankItem can
					// display it without conversion.
					itemData._PlayerMoney =  UtilsTool.GetMoneyStringByLongWithSymbol(MP_ListItem.i64Money);//玩家金币
					Wealth.Add (itemData);//添加到列表中
					break;
					//请求结束，发送界面处理事件	
				case 10:
					// Sent once all rows have arrived. RankView reacts to Rank_ShowWealth_Event by
					// drawing Wealth; it reads the rows from this content, not from the event.
					RankShowWealthListResult e = new RankShowWealthListResult();
					ModuleContent.PushEvent (e);
					break;
				}
			}
			
			/// <summary>
			/// 维护总榜和周榜
			/// </summary>
			/// <param name="package"></param>
			private void ProfitRequestLsiten(IProtocol package)
			{
				
				uint iHandCode = ((INetHead)package).HandleCode;
				byte[] bytes = package.GetData ();
			    switch (iHandCode)
				{
					//接收总榜和周榜数据
				case 9:
					MSG_GP_MoneyPaiHangBang_Item_Ex MP_ListItem = new MSG_GP_MoneyPaiHangBang_Item_Ex();
					if (!HNNetToolKit.Instance.AssertSize(bytes.Length, MP_ListItem.GetType()))
					{
						return;
					}
					MP_ListItem = (MSG_GP_MoneyPaiHangBang_Item_Ex)HNNetToolKit.Instance.BytesToStruct(bytes, MP_ListItem.GetType());
					RankItemData itemData = new RankItemData();
					// Numbering follows Profit.Count in the same way that wealth rows follow
					// Wealth.Count. Profit rows are decoded with the same item struct as wealth
					// rows.
					itemData._rankIndex = Profit.Count + 1;
					itemData._playerHeadIcon = MP_ListItem.iLogoID;
					itemData._playerName = HNNetToolKit.Instance.SbyteArrayToString(MP_ListItem.nickName);
					itemData._userID = MP_ListItem.iUserID;
					itemData._playerSignature = HNNetToolKit.Instance.SbyteArrayToString(MP_ListItem.signTxt);
					itemData._PlayerMoney = UtilsTool.GetMoneyStringByLongWithSymbol(MP_ListItem.i64Money);
					Profit.Add(itemData);
					break;
					//接收结束通知界面处理
				case 10:
					// Raises Rank_ShowProfit_Event so that RankView draws Profit.
					RankShowProfitListResult e = new RankShowProfitListResult();
					ModuleContent.PushEvent(e);
					break;

				}
			}
			
			/// <summary>
			///玩家信息查询
			/// </summary>
			/// <param name="package"></param>
			private void GetUserInfoLsiten(IProtocol package)
			{
				uint iHandCode = ((INetHead)package).HandleCode;
				byte[] bytes = package.GetData();
				// Only packets with sub id ASS_GP_GET_USER_BYID are decoded here.
				if(((INetHead)package).AssID == BankContentProtocalID.ASS_GP_GET_USER_BYID)
				{
					MSG_GP_SC_UserInfo MOA = new MSG_GP_SC_UserInfo();
					// A packet whose length does not match is dropped and no event is raised, so
					// no detail page opens.
					if (!HNNetToolKit.Instance.AssertSize(bytes.Length, MOA.GetType()))
					{
						return; 
					}
					MOA = (MSG_GP_SC_UserInfo)HNNetToolKit.Instance.BytesToStruct(bytes, MOA.GetType());
					// The event carries the decoded struct, which RankView.GetUserInfoResult turns
					// into UserInfoOtherData for the detail page.
					RankGetUserInfo e = new RankGetUserInfo (MOA);
					ModuleContent.PushEvent (e);
				}
				
			}
		}
	} 
