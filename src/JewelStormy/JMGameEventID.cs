/*
 * Defines the jewel game's event IDs, jewel kinds and drop targets as enums with explicit values.
 * GameEventID splits into server events 0–8, whose values must track the protocol, and local
 * events 9–16. JewelType and DropPosition give numeric codes for cell kinds and their drop
 * targets.
 */
using JMGame;
using UnityEngine;

namespace JewelStormy
{
    //游戏事件ID(AIBEHAVE_XXXX:编辑器请使用，同服务器约定；XXXX_XXXX：运行时使用，由ID_STRING转化)
    public enum GameEventID
    {
        //服务器上的事件
        GameConfig = 0,                     //游戏设置--1(注意协议里面的定义和顺序一定要一样)
        GameInit = 1,                       //游戏初始化--1
        GameBegin = 2,                      //游戏开始--1
        ClearDrill = 3,                     //移除钻头--1
        ClearConnectedJewel = 4,            //移除连通方块--1 
        StartClear = 5,                     //开始移除 播动画
        FillGems = 6,                       //补充宝石方块--1
        GameEnd = 7,                        //游戏结束--1
        GameFinish = 8,                     //游戏宝石方块--1
        //本地的事件
        AddLineNum = 9,                     //增加线 减少线
        AddLineMoney = 10,                  //增加压分
        SetAutoResult = 11,                 //判断当前线数是否有赢分
        FindResult = 12,                    //直接查看结果
        SuperUpdatePond = 13,               //收到控制服的概率修改池子
        UpdateControlInfo = 14,
        UpdateOnlineUser = 15,
        GameOver = 16,
    }

    public enum JewelType
    {
        /// <summary>
        /// Zero marks an invalid kind, so real kinds run from 1 to 16.
        /// </summary>
        G_KIND_ERR = 0,
        /// <summary>
        /// Each HNPropertiesDesc attribute attaches a descriptive string to its kind; the values 1
        /// to 16 are sequential and renumbering them changes what a stored code means.
        /// </summary>
        [HNPropertiesDesc("钻头")]
        G_ZUAN_TOU = 1,							//钻头
        [HNPropertiesDesc("白玉")]
        G_BAI_YU = 2,							//白玉
        [HNPropertiesDesc("碧玉")]
        G_BI_YU = 3,							//碧玉
        [HNPropertiesDesc("墨玉")]
        G_MO_YU = 4,							//墨玉
        [HNPropertiesDesc("玛瑙")]
        G_MA_NAO_YU = 5,						//玛瑙
        [HNPropertiesDesc("琥珀")]
        G_HU_PO_YU = 6,							//琥珀
        [HNPropertiesDesc("祖母绿")]
        G_ZU_MU_LV = 7,							//祖母绿
        [HNPropertiesDesc("猫眼石")]
        G_MAO_YAN_SHI = 8,						//猫眼石
        [HNPropertiesDesc("紫水晶")]
        G_ZI_SHUI_JING = 9,						//紫水晶
        [HNPropertiesDesc("翡翠")]
        G_FEI_CUI = 10,							//翡翠
        [HNPropertiesDesc("珍珠")]
        G_ZHEN_ZHU = 11,						//珍珠
        [HNPropertiesDesc("红宝石")]
        G_HONG_BAO_SHI = 12,					//红宝石
        [HNPropertiesDesc("绿宝石")]
        G_LV_BAO_SHI = 13,						//绿宝石
        [HNPropertiesDesc("黄宝石")]
        G_HUANG_BAO_SHI = 14,					//黄宝石
        [HNPropertiesDesc("蓝宝石")]
        G_LAN_BAO_SHI = 15,						//蓝宝石
        [HNPropertiesDesc("钻石")]
        G_ZUAN_SHI = 16,						//钻石

        /// <summary>
        /// One past the highest kind (16), so an array indexed directly by kind value needs 17
        /// slots.
        /// </summary>
        G_KIND_COUNT = 17,					//种类数量
    }

    /// <summary>
    /// Values 0–5 are the six bottom slots in order, so a slot index maps straight to
    /// Bottom1..Bottom6; 6 and 7 are states outside those slots.
    /// </summary>
    public enum DropPosition
    {
        Bottom1 = 0,	    //掉落到Bottom1
        Bottom2 = 1,        //掉落到Bottom2
        Bottom3 = 2,        //掉落到Bottom3
        Bottom4 = 3,        //掉落到Bottom4
        Bottom5 = 4,        //掉落到Bottom5
        Bottom6 = 5,        //掉落到Bottom6
        fill_top = 6,       //掉落到top(等待生成动画)
        ReadyDestroy = 7,     //等待移除动画结束
    }
}
