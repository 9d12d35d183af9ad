/*
 * A data-free event that ActiveContent pushes on notice reply code 10. Its EventType,
 * Notice_ShowNotice_Event, is the key ActiveView listens on to rebuild its notice list.
 */
using Common;
using System;
using Tools;
using EventHandleModel;

public class NoticeShowListResult : IDestroy, IEvent
{
    public NoticeShowListResult()
    {
    }

    public Enum EventType
    {
        get { return HallEvent.HNHallEventID.Notice_ShowNotice_Event; }
    }

    public virtual string ToSring()
    {
        string content = string.Format("EventType:{0}", HallEvent.HNHallEventID.Notice_ShowNotice_Event.ToString());
        return content;
    }

    public void DestroySelf()
    {
    }
}
