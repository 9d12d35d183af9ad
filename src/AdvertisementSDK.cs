/*
 * Loads timed advertisement image lists from XML, one list per platform, and turns list positions
 * into download URLs. AdvertiseMentManager.ReadDataFromXml reads the shared root attribute first.
 * It then hands each platform's child element to a PlatformAdvertisement, which parses the Image
 * children into AdvertiseItem entries and keeps the root as its URL prefix. Refresh drops entries
 * whose time window has closed, and the index lookups address that filtered list, so an index
 * taken before a Refresh may name a different image afterwards.
 */
using System.Xml;
using UnityEngine;
using System.Collections.Generic;
using System;

public class AdvertiseItem
{
    public string _Path;
    public double _Start;
    public double _End;

    public AdvertiseItem()
    {
    }

    public bool ParseXml(XmlElement node)
    {
        try
        {
            string attr = node.GetAttribute("start");
            _Start = XmlConvert.ToDouble(attr);
            attr = node.GetAttribute("end");
            _End = XmlConvert.ToDouble(attr);
            _Path = node.InnerText;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public bool Avalide()
    {
        // The window is checked against UtilsTool.GetNowUnixTime() divided by 1000, so _Start and
        // _End must be in that reduced unit.
        long now = UtilsTool.GetNowUnixTime() / 1000;
        // A bound below 1, such as 0, switches the window off, and the item counts as valid at any
        // time.
        if (_Start < 1 || _End < 1)
        {
            return true;
        }
        // Both ends are exclusive: with start 100 and end 200, a now of 150 passes, while 100 or
        // 200 fails.
        return now > _Start && now < _End;
    }
}

public class PlatformAdvertisement
{
    bool _Enable = false;
    List<AdvertiseItem> _Images = new List<AdvertiseItem>();
    string _Root = null;

    public string RootUrl
    {
        set { _Root = value; }
        get { return _Root; }
    }

    public bool Enable { get { return _Enable; } }

    /// <summary>
    /// The list is cleared before parsing. A missing or malformed enable attribute then makes
    /// XmlConvert.ToBoolean throw, which leaves the list empty and passes the exception to the
    /// caller.
    /// </summary>
    public bool ReadXmlData(XmlElement node)
    {
        if (node != null)
        {
            _Images.Clear();
            var enable = XmlConvert.ToBoolean(node.GetAttribute("enable"));
            _Enable = enable;
            XmlNodeList ells = node.SelectNodes("Image");
            foreach (XmlElement item in ells)
            {
                AdvertiseItem newitem = new AdvertiseItem();
                // Entries whose attributes fail to parse are skipped silently, so the list can be
                // shorter than the number of Image elements.
                if (newitem.ParseXml(item))
                {
                    _Images.Add(newitem);
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Replaces _Images with the entries still inside their window, so a removal lasts until the
    /// next ReadXmlData; for [expired, live], the live item moves from index 1 to index 0.
    /// </summary>
    public void Refresh()
    {
        List<AdvertiseItem> valide = new List<AdvertiseItem>();
        foreach (var item in _Images)
        {
            if (item.Avalide())
            {
                valide.Add(item);
            }
        }
        _Images = valide;
    }

    public string GetShowImageServerPathByIndex(int idx)
    {
        // Only the upper bound is checked. A negative idx reaches the List indexer, which throws
        // ArgumentOutOfRangeException.
        if (idx >= _Images.Count)
        {
            return null;
        }
        return _Images[idx]._Path;
    }

    public string GetServerUrlByIndex(int idx)
    {
        string path = GetShowImageServerPathByIndex(idx);
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        // Root and path are joined with no separator, so one of them must carry the slash: "ads/"
        // with "a.png" gives "ads/a.png".
        return _Root + path;
    }
}

public class AdvertiseMentManager
{
    string _AdvertisementResRoot = string.Empty;
    public PlatformAdvertisement _Android = new PlatformAdvertisement();
    public PlatformAdvertisement _Windows = new PlatformAdvertisement();
    public PlatformAdvertisement _iOS = new PlatformAdvertisement();

    public PlatformAdvertisement AdvertisementItem
    {
        get
        {
            // Returns the Android entry whatever platform the program runs on.
            return _Android;
        }
    }

    /// <summary>
    /// Sets the root before parsing so the URLs use this read's prefix; a null node leaves that
    /// platform's earlier data untouched.
    /// </summary>
    public void ResolvRes(XmlElement node, ref PlatformAdvertisement res)
    {
        if (node != null)
        {
            res.RootUrl = _AdvertisementResRoot;
            res.ReadXmlData(node);            
        }        
    }

    public bool ReadDataFromXml(XmlElement node)
    {
        if (node != null)
        {
            // Must be read before the ResolvRes calls, which copy it into each platform. A missing
            // attribute gives an empty prefix.
            _AdvertisementResRoot = node.GetAttribute("root");
            // Casting a missing child gives null, which ResolvRes ignores.
            XmlElement el = (XmlElement)node.SelectSingleNode("Android");
            ResolvRes(el, ref _Android);
            el = (XmlElement)node.SelectSingleNode("Windows");
            ResolvRes(el, ref _Windows);
            el = (XmlElement)node.SelectSingleNode("iOS");
            ResolvRes(el, ref _iOS);
            return true;
        }
        return false;
    }    
}
