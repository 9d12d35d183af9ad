using System;
using System.Xml;
using System.Xml.Serialization;

namespace AssetsManager
{
    /// <summary>
    /// 单个资源包版本
    /// One bundle of AppVersion.xml, e.g.
    /// &lt;Config AssetBundleName="Android" Version="1" WritingFinished="true" Type="Config" /&gt;.
    /// </summary>
    [Serializable]
    public class VersionItem
    {
        [XmlAttribute]
        public string AssetBundleName = string.Empty;

        [XmlAttribute]
        public double Version = 0;

        /// <summary>
        /// The local file of this bundle is complete.
        /// </summary>
        [XmlAttribute]
        public bool WritingFinished = false;

        [XmlAttribute]
        public AssetType Type = AssetType.Unknown;

        public VersionItem()
        {
        }

        public VersionItem(string bundleName, double version)
        {
            AssetBundleName = bundleName;
            Version = version;
        }

        /// <summary>
        /// A missing node leaves the item empty.
        /// </summary>
        public virtual void ParseXml(XmlNode node)
        {
            XmlElement element = node as XmlElement;
            if (element == null)
            {
                return;
            }
            AssetBundleName = element.GetAttribute("AssetBundleName");
            string value = element.GetAttribute("Version");
            if (!string.IsNullOrEmpty(value))
            {
                Version = XmlConvert.ToDouble(value);
            }
            value = element.GetAttribute("WritingFinished");
            if (!string.IsNullOrEmpty(value))
            {
                WritingFinished = XmlConvert.ToBoolean(value);
            }
        }

        /// <summary>
        /// The type follows from the bundle name; an item without a name stays Unknown and is
        /// left out when the file is saved.
        /// </summary>
        public virtual void Init()
        {
            if (string.IsNullOrEmpty(AssetBundleName))
            {
                Type = AssetType.Unknown;
                return;
            }
            Type = AssetBundleStr.GetAssetType(AssetBundleName);
        }
    }
}
