/*
 * Wraps the chosen ActivityCell as a hall event whose type is Activity_Select_Event. ToSring
 * returns that id's name, and DestroySelf drops the cell reference.
 */
using System;
using Common;
using EventHandleModel;
using HallEvent;

/// <summary>
/// 活动条目选中事件
/// </summary>
public class ActivitySelectEvent : IEvent, IDestroy
{
    public ActivityCell _selectCell;

    public Enum EventType
    {
        get { return HNHallEventID.Activity_Select_Event; }
    }

    public string ToSring()
    {
        return HNHallEventID.Activity_Select_Event.ToString();
    }

    public void DestroySelf()
    {
        _selectCell = null;
    }
}
