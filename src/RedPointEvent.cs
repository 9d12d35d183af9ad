/*
 * Carries one dot type and whether to show it; every RedPoint receives it under the RedPointEvent
 * id and acts on it only if the type matches.
 */
using Common;
using EventHandleModel;
using Tools;

/// <summary>
/// 红点更新事件
/// </summary>
public class RedPointEvent : IDestroy, IEvent{

    public HallInterface.RedPointEnum redPointEnum;

    public bool isShow = false;
    public RedPointEvent()
    {

    }
    public System.Enum EventType
    {
        get
        {
            return HallEvent.HNHallEventID.RedPointEvent;
        }
    }
    public void DestroySelf()
    {
        
    }

    public string ToSring()
    {
        return HallEvent.HNHallEventID.RedPointEvent.ToString();
    }

}
