/*
 * Room description plus desk state codes. GameType, IDs and user counts can be set. Connection
 * details, limits, rules and the password flag are read-only. E_DeskStation is byte-sized, and
 * DESK_INVALID is 255.
 */
namespace ShareData
{
	public interface IRoomInfo
	{
		uint GameType
		{
			get;
			set;
		}

		uint GameKindID
		{
			get;
			set;
		}

		uint NameID
		{
			get;
			set;
		}

		uint RoomID
		{
			get;
			set;
		}

		uint OnlineCount
		{
			get;
			set;
		}

		uint VirtualUserCount
		{
			get;
			set;
		}

		uint MatchBeginPeopleCount
		{
			 get;
		}

		int MatchId
		{
			 get;
		}

		uint DeskUserCount
		{
			 get;
		}

		uint DeskCount
		{
			 get;
		}

		uint MaxPeople
		{
			 get;
		}

		uint ServicePort
		{
			 get;
		}

		string ServiceIP
		{
			 get;
		}

		 //房间名称(GBK)
		string RoomName
		{
			 get;
		}

		 //房间规则
		uint RoomRule
		{
			 get;
		}

		 //房间倍率
		int BasePoint
		{
			 get;
		}

		 //房间金币下限
		uint GoldLessPoint
		{
			 get;
		}

		 //房间积分上限
		uint GoldMaxPoint
		{
			 get;
		}

		 //房间抽水比率
		uint RoomTax
		{
			 get;
		}

		 //是否是密码房间
		bool IsPasswordRoom
		{
			 get;
		}

		/// <summary>
		/// Lowercase toString is a separate member, not an override of ToString.
		/// </summary>
		string toString();
	}

	public enum E_DeskStation : byte
	{
		DESK_NORMAL = 0,
		DESK_LOCK = 1,
		DESK_VIRTUAL = 2,
		DESK_PLAYING = 4,
		DESK_INVALID = 255
	}
}
