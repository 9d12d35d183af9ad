/*
 * Event carrying the notice cell that was selected; EventType routes it to Notice_Select_Event
 * listeners, and DestroySelf drops the cell reference.
 */
using System;
using Common;
using EventHandleModel;
using HallEvent;

/// <summary>
/// 公告条目选中事件
/// </summary>
public class NoticeSelectEvent : IEvent, IDestroy
{
    public NoticeCell _selectCell;

    public Enum EventType
    {
        get { return HNHallEventID.Notice_Select_Event; }
    }

    public string ToSring()
    {
        return HNHallEventID.Notice_Select_Event.ToString();
    }

    public void DestroySelf()
    {
        _selectCell = null;
    }
}
