/*
 * Wraps each decoded game message in an event object so it can pass through the event system. Each
 * class stores the value given to its constructor, reports a DataEventID value as EventType, and
 * builds its ToSring text from that id. DestroySelf is empty in all five classes, because they
 * hold nothing to release.
 */
using Common;
using EventHandleModel;

namespace HundredBeef
{
    /// <summary>
    /// Carries the idle-wait state under DataEventID.DengDai. DENG_DAI is a struct, so data holds a
    /// copy of the argument, not a reference to it.
    /// </summary>
    public class DENG_DAI_Event : IDestroy, IEvent
    {
        public DENG_DAI data;
        public DENG_DAI_Event(DENG_DAI _data)
        {
            data = _data;
        }
        public System.Enum EventType { get { return DataEventID.DengDai; } }
        public virtual string ToSring()
        {
            // Produces the prefix EventType: followed by the enum value's name; the other four
            // classes follow the same pattern.
            string s = string.Format("EventType:{0}", DataEventID.DengDai.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Carries a BEGIN_DATA payload under DataEventID.BeginData.
    /// </summary>
    public class BEGIN_DATA_Event : IDestroy, IEvent
    {
        public BEGIN_DATA data;
        public BEGIN_DATA_Event(BEGIN_DATA _data)
        {
            data = _data;
        }
        public System.Enum EventType { get { return DataEventID.BeginData; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.BeginData.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Carries a TagSuperUser payload under DataEventID.IsSuperUser.
    /// </summary>
    public class TagSuperUser_Event : IDestroy, IEvent
    {
        public TagSuperUser data;
        public TagSuperUser_Event(TagSuperUser _data)
        {
            data = _data;
        }
        public System.Enum EventType { get { return DataEventID.IsSuperUser; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.IsSuperUser.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Carries a KAI_PAI payload under DataEventID.KaiPai.
    /// </summary>
    public class KAI_PAI_Event : IDestroy, IEvent
    {
        public KAI_PAI data;
        public KAI_PAI_Event(KAI_PAI _data)
        {
            data = _data;
        }
        public System.Enum EventType { get { return DataEventID.KaiPai; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.KaiPai.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Carries a tagResult payload under DataEventID.Result.
    /// </summary>
    public class tagResult_Event : IDestroy, IEvent
    {
        public tagResult data;
        public tagResult_Event(tagResult _data)
        {
            data = _data;
        }
        public System.Enum EventType { get { return DataEventID.Result; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.Result.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
}
