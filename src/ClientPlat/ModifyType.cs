/*
 * Numbers the kinds of profile change, with zero meaning none.
 */
namespace ClientPlat
{
    public enum ModifyType
    {
        None = 0,
        ModifyNickname = 1,
        ModifySex = 2,
        ModifyPsd = 3,
        ModifyLogo = 4,
        ModifySign = 5,
        ModifyWechat = 6,
    }
}
