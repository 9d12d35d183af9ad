/*
 * Commerce membership: a role enum, where none is -1, and read-only member data.
 */
namespace ShareData
{
	public enum CommercerType
	{
		none = -1,
		Nomal,
		Creater,
		Manager
	}

	public interface ICommercer
	{
		bool IsJoinCommerce
		{
			 get;
		}

		uint CommerceID
		{
			 get;
		}

		CommercerType RoleType
		{
			 get;
		}
	}
}
