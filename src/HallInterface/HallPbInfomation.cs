/*
 * Byte layouts for shop messages, converted to and from raw network bytes: sequential layout with
 * Pack = 1 keeps fields in declaration order with no padding, so reordering or retyping a field
 * changes how bytes are read.
 */
using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MSG_GP_MoneyExchage_List
{
    // 列表ID
    public int id;

    // 钻石兑换数量
    public int exchangeCount;

    // 实际获得的金币
    public int rewardCount;

    public int costDiamond;

    public byte iconId;

    public int labelId;
    /// <summary>
    /// The parameter order differs from the field order: diamods goes to costDiamond, given to
    /// rewardCount and exchanges to exchangeCount.
    /// </summary>
    public MSG_GP_MoneyExchage_List(int idx, int diamods,int given, int exchanges, byte iconx,int labelId)
    {
        id = idx;
        costDiamond = diamods;
        rewardCount = given;
        exchangeCount = exchanges;
        iconId = iconx;
            this.labelId = labelId;
    }
}

[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MSG_GP_MoneyExchage_Request
{
    private int UserId;
    private int itemId;
    /// <summary>
    /// Both fields are private, so only this constructor can fill them before the struct is sent as
    /// a request payload.
    /// </summary>
    public MSG_GP_MoneyExchage_Request(int userId,int id)
    {
        UserId = userId;
        itemId = id;
    }
}

[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class MSG_GP_GET_PayConfig
{
    /// <summary>
    /// A fixed inline array of 64 elements; the constructor allocates it at that length, so copies
    /// into it must not exceed 64.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public sbyte[] szConfig;
        public MSG_GP_GET_PayConfig()
        {
        szConfig = new sbyte[64];
    }
    
}
}
