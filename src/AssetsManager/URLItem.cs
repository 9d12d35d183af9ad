using System;
using System.Xml;
using System.Xml.Serialization;

namespace AssetsManager
{
    /// <summary>
    /// 安装包更新地址
    /// &lt;UpdateUrl CurrentUrl="..." /&gt; of AppVersion.xml.
    /// </summary>
    [Serializable]
    public class URLItem
    {
        [XmlAttribute]
        public string CurrentUrl = string.Empty;

        /// <summary>
        /// A missing node leaves the address empty.
        /// </summary>
        public void ParseXml(XmlNode node)
        {
            XmlElement element = node as XmlElement;
            if (element == null)
            {
                return;
            }
            CurrentUrl = element.GetAttribute("CurrentUrl");
        }
    }
}
