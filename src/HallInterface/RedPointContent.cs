/*
 * Turns the server's notification-dot report into RedPointEvent broadcasts and lets other code
 * show or hide a dot directly. RequestRedPoint sends the query, and RecieveRedPointProtocol
 * decodes the answer into two parallel ten-entry arrays of types and flags. _DicRedPoint records
 * which types have a RedPoint registered, and server entries for other types are dropped. The
 * direct Show and Hide calls skip that check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using Tools;
using EventHandleModel;
using System.Runtime.InteropServices;
using HallInterface;

namespace HallInterface
{
public class RedPointContent:GameContent {

    public Dictionary<RedPointEnum, RedPoint> _DicRedPoint;
    public RedPointContent()
    {
        Init();
        _DicRedPoint = new Dictionary<RedPointEnum, RedPoint>();
    }
	
    //************************* 注册协议处理事件
    private void Init()
    {
        // Bound in the constructor and unbound in Dispose, on the same id pair that
        // RequestRedPoint sends on.
        ModuleContent.AddProcess(164u, 1u, RecieveRedPointProtocol);
    }

    /// <summary>
    /// 当销毁这个引用时移除掉指定的协议响应
    /// </summary>
    public override void Dispose()
    {
        ModuleContent.RemoveProcess(164u, 1u);
    }
    // Use this for initialization
    void Start () {
	    
	}

    public void RequestRedPoint()
    {
        ModuleContent.SendData(164u, 1u, 0);
    }

    public void RecieveRedPointProtocol(IProtocol package)
    {
        uint handle = (package as INetHead).HandleCode;
        byte[] bytes = package.GetData();

        if(handle == 0)
        {
            MSG_GP_S_Check_Red_MSG instance = new MSG_GP_S_Check_Red_MSG();
            if (!HNNetToolKit.Instance.AssertSize(bytes.Length, instance.GetType()))
            {
                return;
            }

            instance = (MSG_GP_S_Check_Red_MSG)HNNetToolKit.Instance.BytesToStruct(bytes, instance.GetType());

            // Entry i pairs iSign[i] with isRed[i], and a zero type is skipped. For example,
            // iSign[2]=5 with isRed[2]=1 raises a show event for type 5 if a dot of that type is
            // registered; isRed 0 would raise a hide event instead.
            for(int i = 0; i < instance.iSign.Length; i++)
            {
                if (instance.iSign[i] == 0)
                    continue;
                if(_DicRedPoint.ContainsKey((RedPointEnum)instance.iSign[i]))
                {
                    RedPointEvent redPointEvent = new RedPointEvent();
                    redPointEvent.redPointEnum = (RedPointEnum)instance.iSign[i];
                    if (instance.isRed[i].ToString() == "0")
                        redPointEvent.isShow = false;
                    else
                        redPointEvent.isShow = true;
                    EventCenter.Instance.TriggerEvent(redPointEvent);
                }
            }
        }
    }

    public void Regist(RedPointEnum type, RedPoint redPoint)
    {
        if( _DicRedPoint == null)
        {
            _DicRedPoint = new Dictionary<RedPointEnum, RedPoint>();
        }
        // A second dot of the same type is not recorded, so a later Unregister for that type
        // removes the first dot's entry.
        if(_DicRedPoint.ContainsKey(type))
        {
            return;
        }
        _DicRedPoint.Add(type, redPoint);
    }

    public void Unregister(RedPointEnum type)
    {
        if(_DicRedPoint.ContainsKey(type))
        {
            _DicRedPoint.Remove(type);
        }
    }

    public void ShowRedPoint(RedPointEnum type)
    {
        ShowRedPoint(type,true);
    }

    public void HideRedPoint(RedPointEnum type)
    {
        ShowRedPoint(type,false);
    }

    /// <summary>
    /// Broadcasts without checking registration, so every enabled RedPoint of this type reacts.
    /// </summary>
    public void ShowRedPoint(RedPointEnum type, bool value)
    {
        RedPointEvent redPointEvent = new RedPointEvent();
        redPointEvent.isShow = value;
        redPointEvent.redPointEnum = type;
        EventCenter.Instance.TriggerEvent(redPointEvent);
    }
}
}

//红点检查数据
[Serializable]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public class MSG_GP_S_Check_Red_MSG
{
    /// <summary>
    /// Both arrays marshal as exactly 10 entries, so the message is 40 bytes of ints followed by 10
    /// sbytes, 50 bytes in all.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = (10))]
    public Int32[] iSign;				//标识

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = (10))]
    public sbyte[] isRed;                  //是否显示红点
}
