/*
 * Holds the activity and notice lists as a singleton, filled by appending single items or whole
 * lists, with an optional reset that clears first. Index lookups return null past the end, and the
 * table data source checks for that before filling a row. ShowNotice is a plain settable slot for
 * one notice.
 */
using UnityEngine;
using System.Collections.Generic;
using Tools;
using System;
using System.Xml;

public class ActivityDataManager : HNSingleton<ActivityDataManager>
{
    private List<ActivityProtocol.ActivityData> activity_list = new List<ActivityProtocol.ActivityData>();
    private List<ActivityProtocol.NoticeData> notice_list = new List<ActivityProtocol.NoticeData>();
    private ActivityProtocol.NoticeData showNotice;
    public ActivityProtocol.NoticeData ShowNotice
    {
        get { return showNotice; }
        set { showNotice = value; }
    }

    public int ActivityCount { get { return activity_list.Count; } }
    public int NoticeCount { get { return notice_list.Count; } }

    public void AddActivity(ActivityProtocol.ActivityData data)
    {
        activity_list.Add(data);
    }

    public void AddActivitys(List<ActivityProtocol.ActivityData> lst, bool bReset = false)
    {
        if (bReset)
        {
            activity_list.Clear();
        }

        activity_list.AddRange(lst);
    }

    public ActivityProtocol.ActivityData ActivityAtIndex(int idx)
    {
        // An index at or past Count gives null, e.g. idx 3 with three items; a negative index is
        // not caught here, and the list indexer throws.
        if (activity_list.Count <= idx)
        {
            return null;
        }

        return activity_list[idx];
    }



    public void AddNotice(ActivityProtocol.NoticeData data)
    {
        notice_list.Add(data);
    }

    public void AddNotices(List<ActivityProtocol.NoticeData> lst, bool bReset = false)
    {
        if (bReset)
        {
            notice_list.Clear();
        }

        notice_list.AddRange(lst);
    }

    public ActivityProtocol.NoticeData NoticeAtIndex(int idx)
    {
        if (notice_list.Count <= idx)
        {
            return null;
        }

        return notice_list[idx];
    }

    public void AddNotice(XmlElement xml)
    {
    }

    public void ReadNoticeByXML(XmlDocument doc)
    {
        // Starts at the first root/notice element and walks the following siblings while each is
        // an element, so the loop ends at the first non-element node or after the last child.
        for (XmlElement child = doc.SelectSingleNode("root/notice") as XmlElement; child != null; child = child.NextSibling as XmlElement)
        {
            AddNotice(child);
        }
    }
}
