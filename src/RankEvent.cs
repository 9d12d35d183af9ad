/*
 * Defines the three events that RankContent pushes to RankView: end of the wealth list, end of the
 * profit list, and a decoded player-detail answer. Each reports a fixed HallEvent id through
 * EventType. That id is the key the RankView listeners are registered under in EventCenter.
 */
using Common;
using System;
using UnityEngine;
using Tools;
using EventHandleModel;
using HallInterface;

//财富数据显示结果
public class RankShowWealthListResult : IDestroy, IEvent
{
	public Enum EventType
	{
		get
        {
            return HallEvent.HNHallEventID.Rank_ShowWealth_Event;
        }
	}
	/// <summary>
	/// The list-end events are pushed with the parameterless constructor, so RankView reads rows
	/// from RankContent rather than from this field.
	/// </summary>
	public HallInterface.MSG_GP_MoneyPaiHangBang_Item_Ex data;
		public RankShowWealthListResult()
		{
		
		}
		
		public RankShowWealthListResult(HallInterface.MSG_GP_MoneyPaiHangBang_Item_Ex _data)
		{
			data = _data;
		}
		
		public virtual string ToSring()
		{
			string str =  string.Format("EventType:{0}",HallEvent.HNHallEventID.Rank_ShowWealth_Event.ToString());
			return str;
		}

    public void DestroySelf()
    {
       
    }
}
//盈利数据显示结果
public class RankShowProfitListResult : IDestroy, IEvent
{
    public Enum EventType
    {
        get
        {
            return HallEvent.HNHallEventID.Rank_ShowProfit_Event;
        }
    }
    public HallInterface.MSG_GP_MoneyPaiHangBang_Item_Ex data;
    public RankShowProfitListResult()
    {

    }
    public RankShowProfitListResult(HallInterface.MSG_GP_MoneyPaiHangBang_Item_Ex _data)
    {
        data = _data;
    }

    public virtual string ToSring()
    {
        string str = string.Format("EventType:{0}", HallEvent.HNHallEventID.Rank_ShowProfit_Event.ToString());
        return str;
    }

    public void DestroySelf()
    {

    }
}
//查询玩家返回事件类
public class RankGetUserInfo : IDestroy, IEvent
{
    public Enum EventType
    {
        get
        {
            return HallEvent.HNHallEventID.Hall_GetUserInfoByID_Event;
        }
    } 
	/// <summary>
	/// Holds the decoded MSG_GP_SC_UserInfo, which GetUserInfoResult copies into the detail-page
	/// data.
	/// </summary>
	public HallInterface.MSG_GP_SC_UserInfo data;
		
		public RankGetUserInfo(HallInterface.MSG_GP_SC_UserInfo _data)
		{
			data = _data;
		}
		/// <summary>
		/// Formats the fixed event id as text; it does not include the carried data.
		/// </summary>
		public virtual string ToSring()
		{
			string str = string.Format("EventType:{0}",HallEvent.HNHallEventID.Hall_GetUserInfoByID_Event.ToString());
			return str;
		}

    public void DestroySelf()
    {
       
    }
}
