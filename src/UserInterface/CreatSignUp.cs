/*
 * Login page selector starting at 1, and VIP permissions as bit values that can be combined, where
 * kPermissionNone is 0.
 */
namespace UserInterface
{
	internal enum PageType
	{
		kPageGeneralLogin = 1,
		kPagePhoneLogin,
		kPageExceptionLogin
	}

	public enum VipPermission
	{
		kPermissionNone = 0,
		kSpecialShowName = 2,
		kLoginRewardEveryday = 4,
		kEnableLockFish = 8,
		kEnableSpeed = 16,
		kEnableAuto = 0x20,
		kEnableGiven = 0x40,
		kRenameOnce = 0x80
	}
}
