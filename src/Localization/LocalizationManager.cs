/*
 * Keeps the selected language and a cache of per-language tip tables loaded from XML, either from
 * an AssetBundle text asset or from a file. Each loaded HNLocalization runs Init, which builds a
 * two-way lookup from its Key/Value items, and is then stored in LanguageDic under its own Type.
 * ChangLanguage records the previous and new language and saves the new one by name through
 * HNDataSave. HNLocalization answers lookups in both directions, logging and returning an empty
 * string on a miss, and DestroySelf empties and releases its collections.
 */
using Tools;

namespace Localization
{
    /// <summary>
    /// 国际化语言管理
    /// </summary>
    public class LocalizationManager : HNSingleton<LocalizationManager>
    {
        /// <summary>
        /// 当前的语言类型
        /// </summary>
        public HNLanguageType CurrentType;

        /// <summary>
        /// 上一次的的语言类型
        /// </summary>
        HNLanguageType PreType;

        /// <summary>
        /// 语言对应表缓存
        /// </summary>
        System.Collections.Generic.Dictionary<HNLanguageType, HNLocalization> LanguageDic = new System.Collections.Generic.Dictionary<HNLanguageType, HNLocalization>();

        System.Collections.Generic.Dictionary<HNLanguageType, HNLocalization> BaseLanguageDic = new System.Collections.Generic.Dictionary<HNLanguageType, HNLocalization>();

        /// <summary>
        /// 当前语种
        /// </summary>
        private const string LanguageKey = "SelectLanguage";

        /// <summary>
        /// 转变当前的语言
        /// </summary>
        public void ChangLanguage(HNLanguageType TargetType)
        {
            // PreType is assigned before CurrentType is overwritten, so the language in effect
            // before this call is kept.
            PreType = CurrentType;
            CurrentType = TargetType;
            
            // The enum is saved as its member name string under the SelectLanguage key, so reading
            // it back needs a parse from that name.
            HNDataSave.Instance.SetString(LanguageKey, CurrentType .ToString());
        }

        /// <summary>
        /// 从AssetBundle包加载
        /// </summary>
        private void LoadFromBundle(UnityEngine.AssetBundle bundle)
        {
            // The bundle must contain a TextAsset named Localization whose text is HNLocalization
            // XML.
            UnityEngine.TextAsset infoStr = bundle.LoadAsset<UnityEngine.TextAsset>("Localization");
            HNLocalization root = HNXmlHelper.XmlDeserialize<HNLocalization>(infoStr.text);
            // Init must run before caching because the pair table is not serialized and stays
            // empty until Init fills it; Dictionary.Add throws if a table for the same language
            // type is already cached.
            root.Init();
            LanguageDic.Add(root.Type, root);
        }

        /// <summary>
        /// 从文件读取
        /// </summary>
        private void LoadFromFile(string filePath)
        {
            HNLocalization root = HNXmlHelper.ReadXML<HNLocalization>(filePath);
            root.Init();
            LanguageDic.Add(root.Type, root);
        }
    }

    #region LocalizationStruct

    /// <summary>
    /// Root of the localization XML: Type is read from an attribute on the HNLocalization element,
    /// and the tips are read as HNTipItem elements listed under an Items element.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute("HNLocalization")]
    public class HNLocalization
    {
        /// <summary>
        /// 支持的语言类型
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute]
        [System.Xml.Serialization.XmlAttributeAttribute]
        public HNLanguageType Type;
        
        /// <summary>
        /// 提示列表
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute]
        public System.Collections.Generic.List<HNTipItem> Items = new System.Collections.Generic.List<HNTipItem>();

        /// <summary>
        /// 语言对照表
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        HNKeyDictionary<string, string> LanguagePair = new HNKeyDictionary<string, string>();

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Items is filled by deserialization, and this loop copies it into the XmlIgnore'd
            // pair table; an item for which ContainsPair already reports its key/value pair is
            // skipped.
            for (int i = 0; i < Items.Count; i++)
            {
                HNTipItem Item = Items[i];
                if (!LanguagePair.ContainsPair(Item.Key, Item.Value))
                {
                    LanguagePair.Add(Item.Key, Item.Value);
                }
            }
        }

        /// <summary>
        /// 检测Key是否存在
        /// </summary>
        public bool ContainKey(string key)
        {
            return LanguagePair.ContainsKey1(key);
        }

        /// <summary>
        /// 检测Value是否存在
        /// </summary>
        public bool ContainValue(string value)
        {
            // The Value side of each item acts as the second key, which is what lets FindKey
            // search in reverse.
            return LanguagePair.ContainsKey2(value);
        }
      
        /// <summary>
        /// 根据sourceKey查找targetValue
        /// </summary>
        public string FindValue(string key)
        {
            if (ContainKey(key))
            {
                // Key1 holds the item Key, so this returns the Value paired with it.
                string targetValue = LanguagePair.GetValueFromKey1(key);
                return targetValue;
            }

            // A miss is logged and returns string.Empty instead of null, so a caller gets the same
            // result for a missing key and an empty translation.
            HNLogger.Log("没有找到对应的提示.key:" + key, "HNLocalization", "FindValue");
            return string.Empty;

        }

        /// <summary>
        /// 根据targetValue查找sourceKey
        /// </summary>
        public string FindKey(string value)
        {
            if (ContainValue(value))
            {
                // Reverse lookup: the Value side is the second key, and the Key paired with it is
                // returned.
                string targetKey = LanguagePair.GetValueFromKey2(value);
                return targetKey;
            }
            
            HNLogger.Log("没有找到对应的提示.value:" + value, "HNLocalization", "FindKey");
            return string.Empty;
        }

        /// <summary>
        /// 销毁自身
        /// </summary>
        public void DestroySelf()
        {
            // The null checks make a second call do nothing; once it has run, lookups must not be
            // called because LanguagePair is null.
            if (null != LanguagePair)
            {
                LanguagePair.Clear();
                LanguagePair = null;
            }
            if (null != Items)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    HNTipItem item = Items[i];
                    if (null != item)
                    {
                        item.DestroySelf();
                    }
                }
                Items.Clear();
                Items = null;
            }

        }
    }

    /// <summary>
    /// Tip对
    /// </summary>
    [System.Serializable]
    public class HNTipItem
    {
        /// <summary>
        /// Key and Value are read from attributes on each HNTipItem element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute]
        public string Key;

        [System.Xml.Serialization.XmlAttributeAttribute]
        public string Value;

        /// <summary>
        /// 销毁自身
        /// </summary>
        public void DestroySelf()
        {
            Key = null;
            Value = null;
        }
    }
    #endregion
}
