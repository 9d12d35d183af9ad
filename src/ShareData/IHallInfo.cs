/*
 * Account profile data: contact details, personal fields and status flags. TML_SN, MD5PassWord,
 * RealName and IDCardNo are get-only; every other member can also be set.
 */
namespace ShareData
{
	public interface IHallInfo
	{
		string MobileNo
		{
			get;
			set;
		}

		/// <summary>
		/// Get-only, so callers can't change it through this interface.
		/// </summary>
		string TML_SN
		{
			get;
		}

		string MD5PassWord
		{
			get;
		}

		string Signature
		{
			get;
			set;
		}

		string RealName
		{
			get;
		}

		string IDCardNo
		{
			get;
		}

		string QQNo
		{
			get;
			set;
		}

		string Nationality
		{
			get;
			set;
		}

		string Province
		{
			get;
			set;
		}

		string City
		{
			get;
			set;
		}

		string ZipCode
		{
			get;
			set;
		}

		string Email
		{
			get;
			set;
		}

		string Address
		{
			get;
			set;
		}

		string Schooling
		{
			get;
			set;
		}

		string TelNo
		{
			get;
			set;
		}

		string MSNAccount
		{
			get;
			set;
		}

		bool IsLockMatchine
		{
			get;
			set;
		}

		bool IsBindMobile
		{
			get;
			set;
		}

		bool IsAllowedAddingFriend
		{
			get;
			set;
		}

		/// <summary>
		/// Flags below are plain booleans, each with its own getter and setter.
		/// </summary>
		bool IsTourist
		{
			get;
			set;
		}

		bool IsSigned
		{
			get;
			set;
		}

		bool IsGetVipAward
		{
			get;
			set;
		}
	}
}
