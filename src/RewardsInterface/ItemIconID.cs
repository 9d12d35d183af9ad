/*
 * Icon IDs with explicit values 1000 to 1004, independent of declaration order.
 */
namespace RewardsInterface
{
	internal enum ItemIconID
	{
        kIconGold = 1000,
        kIconDiamond = 1001,
        kIconVip7Days = 1002,
		kIconVip30Days = 1003,
		kIconUnknow = 1004
	}
}
