/*
 * Holds an update URL, a server address and port, and a contact URL, read from one XML element or
 * copied from another node.
 */
using UnityEngine;
using System.Xml;
using Tools;

public struct ServerUrlNode
{
    public string _UpdateUrl;
    public string _AserverIp;
    public int _AserverPort;
    public string _ContactUrl;

    /// <summary>
    /// Every field is assigned first, as a struct constructor must do before it calls an instance
    /// method. With a null node the strings stay empty and the port stays 0.
    /// </summary>
    public ServerUrlNode(XmlElement node)
    {
        _UpdateUrl = string.Empty;
        _AserverIp = string.Empty;
        _AserverPort = 0;
        _ContactUrl = string.Empty;
        ReadDataFromXml(node);
    }

    public ServerUrlNode(ServerUrlNode other)
    {
        _UpdateUrl = string.Empty;
        _AserverIp = string.Empty;
        _AserverPort = 0;
        _ContactUrl = string.Empty;
        Reset(other);
    }

    /// <summary>
    /// Copies the four fields; since this is a struct, other is already a copy.
    /// </summary>
    public void Reset(ServerUrlNode other)
    {
        _UpdateUrl = other._UpdateUrl;
        _AserverIp = other._AserverIp;
        _AserverPort = other._AserverPort;
        _ContactUrl = other._ContactUrl;
    }

    public bool ReadDataFromXml(XmlElement node)
    {
        if (node != null)
        {
            // Each child element must exist: SelectSingleNode returns null for a missing one, and
            // reading InnerText then throws. A non-integer port makes XmlConvert.ToInt32 throw as
            // well.
            _UpdateUrl = node.SelectSingleNode("updateurl").InnerText;
            _AserverIp = node.SelectSingleNode("aserver").InnerText;
            _AserverPort = XmlConvert.ToInt32(node.SelectSingleNode("aserverport").InnerText);
            _ContactUrl = node.SelectSingleNode("contact").InnerText;
            return true;
        }
        return false;
    }
}
