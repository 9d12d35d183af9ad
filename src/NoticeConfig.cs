/*
 * Reads a login notice from the Android child of the given XML element. It sets whether login is
 * allowed and whether the notice is shown, plus optional title, content, name and date texts.
 */
using System;
using System.Xml;
using UnityEngine;

public class NoticeConfig
{
    public string _title;

    public string _content;

    public string _name;

    public string _date;

    public bool _bShow;

    /// <summary>
    /// Login stays allowed until a notice is parsed that says otherwise.
    /// </summary>
    public bool _bCouldLogin = true;

    public bool ParseXml(XmlElement node)
    {
        try
        {
            if (node != null)
            {
                // With no Android child, node becomes null and the next line throws. The catch
                // below logs the exception and the method returns false.
                node = node.SelectSingleNode("Android") as XmlElement;
                _bCouldLogin = XmlConvert.ToBoolean(node.GetAttribute("login"));
                // A missing or non-boolean attribute throws a FormatException. Fields already
                // assigned, such as _bCouldLogin, keep their new values.
                _bShow = XmlConvert.ToBoolean(node.GetAttribute("show"));
                XmlNode xmlNode = node.SelectSingleNode("title");
                if (xmlNode != null)
                {
                    _title = xmlNode.InnerText;
                }
                xmlNode = node.SelectSingleNode("content") as XmlElement;
                if (xmlNode != null)
                {
                    _content = xmlNode.InnerText;
                }
                xmlNode = node.SelectSingleNode("name") as XmlElement;
                if (xmlNode != null)
                {
                    _name = xmlNode.InnerText;
                }
                xmlNode = node.SelectSingleNode("date") as XmlElement;
                if (xmlNode != null)
                {
                    _date = xmlNode.InnerText;
                }
                return true;
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
        return false;
    }
}
