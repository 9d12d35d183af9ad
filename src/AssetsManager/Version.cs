using System;
using System.Xml;
using System.Xml.Serialization;

namespace AssetsManager
{
    /// <summary>
    /// 版本号
    /// AppVersion and BundleVersion of AppVersion.xml, e.g. &lt;BundleVersion AndroidVersion="1.0" /&gt;.
    /// </summary>
    [Serializable]
    public class Version
    {
        [XmlAttribute("AndroidVersion")]
        public double CurrentVersion = 0;

        /// <summary>
        /// A missing node or attribute leaves the version at 0.
        /// </summary>
        public void ParseXml(XmlNode node)
        {
            XmlElement element = node as XmlElement;
            if (element == null)
            {
                return;
            }
            string value = element.GetAttribute("AndroidVersion");
            if (!string.IsNullOrEmpty(value))
            {
                CurrentVersion = XmlConvert.ToDouble(value);
            }
        }
    }
}
