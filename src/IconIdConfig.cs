/*
 * Maps integer icon ids to sprite names and turns them into Sprite objects for gift-pack and
 * reward displays. A built-in table is filled on first use. Entries from an XML text asset in the
 * class's bundle are then merged over it, replacing any id already present. Lookups go through
 * SpriteNameByIconID, which triggers that one-time setup. GetSpriteById tries the asset bundle
 * first and falls back to Resources.Load with the same name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Tools;
using System.Xml;

/// <summary>
/// 礼包的图片
/// </summary>
public class IconIDConfig
{
    // 钻石
    public const int kDiamond_S1_1 = 10001;
    public const int kDiamond_S1_2 = 10002;
    public const int kDiamond_S1_3 = 10003;
    public const int kDiamond_S1_4 = 10004;
    public const int kDiamond_S1_5 = 10005;
    public const int kDiamond_S1_6 = 10006;

    // ---金币
    public const int kGold_S1_1 = 10011;
    public const int kGold_S1_2 = 10012;
    public const int kGold_S1_3 = 10013;
    public const int kGold_S1_4 = 10014;
    public const int kGold_S1_5 = 10015;
    public const int kGold_S1_6 = 10016;

    // ------------第二章
    public const int kGold_S2_1 = 10021;
    public const int kGold_S2_2 = 10022;
    public const int kGold_S2_3 = 10023;
    public const int kGold_S2_4 = 10024;
    public const int kGold_S2_5 = 10025;
    //-------------------

    // ---7天VIP
    public const int kVip7Days = 10030;
    public const int kVip30Days = 10031;
    public const int kVip3Days = 10032;

    // ---Buy购买
    public const int kFuDai_S1_1 = 10041;
    public const int kFuDai_S1_2 = 10042;
    public const int kFuDai_S1_3 = 10043;
    public const int kFuDai_S1_4 = 10044;
    public const int kFuDai_S1_5 = 10045;

    // ---Head购买
    public const int kHeadMarry = 10051;
    public const int kHeadWangCai = 10052;

    /// <summary>
    /// This bundle serves both the icon XML and the first sprite lookup, so an icon named in the
    /// XML has to exist here or under Resources.
    /// </summary>
    public const string AssetBundleName = "hall/others";

    /// <summary>
    /// Maps an id to a sprite name or a Resources path; it is filled by Initialize and the XML
    /// merge and read by SpriteNameByIconID.
    /// </summary>
    static Dictionary<int, string> _Icons = new Dictionary<int, string>();

    /// <summary>
    /// 静态实例化一次
    /// </summary>
    static bool bInitialize = false;
    /// <summary>
    /// 初始化
    /// </summary>
    public static void Initialize()
    {
        // Dictionary.Add throws on a duplicate key, so running the table below a second time would
        // fail; this flag turns repeated calls into a no-op.
        if (bInitialize)
        {
            return;
        }

        _Icons.Add(kDiamond_S1_1, ("icon_daimond_1"));
        _Icons.Add(kDiamond_S1_2, ("icon_daimond_2"));
        _Icons.Add(kDiamond_S1_3, ("icon_daimond_3"));
        _Icons.Add(kDiamond_S1_4, ("icon_daimond_4"));
        _Icons.Add(kDiamond_S1_5, ("icon_daimond_5"));
        _Icons.Add(kDiamond_S1_6, ("icon_daimond_6"));

        _Icons.Add(kGold_S1_1, ("icon_gold_1"));
        _Icons.Add(kGold_S1_2, ("icon_gold_2"));
        _Icons.Add(kGold_S1_3, ("icon_gold_3"));
        _Icons.Add(kGold_S1_4, ("icon_gold_4"));
        _Icons.Add(kGold_S1_5, ("icon_gold_5"));
        _Icons.Add(kGold_S1_6, ("icon_gold_6"));

        // 第二章的的
        _Icons.Add(kGold_S2_1, ("rotateImg0"));
        _Icons.Add(kGold_S2_2, ("rotateImg1"));
        _Icons.Add(kGold_S2_3, ("rotateImg2"));
        _Icons.Add(kGold_S2_4, ("rotateImg3"));
        _Icons.Add(kGold_S2_5, ("rotateImg4"));

        _Icons.Add(kVip7Days, ("icon_vip_7"));
        _Icons.Add(kVip30Days, ("icon_vip_30"));
        _Icons.Add(kVip3Days, ("icon_vip_3"));

        _Icons.Add(kFuDai_S1_1, ("fudai"));
        _Icons.Add(kFuDai_S1_2, ("fudai1"));
        _Icons.Add(kFuDai_S1_3, ("fudai2"));
        _Icons.Add(kFuDai_S1_4, ("fudai3"));
        _Icons.Add(kFuDai_S1_5, ("fudai_spring"));

        _Icons.Add(kHeadMarry, ("Sprites/Logo/Logo51"));
        _Icons.Add(kHeadWangCai, ("Sprites/Logo/Logo52"));

        // The flag is set before the XML merge, so a failure inside InitWithLocalConfig still
        // leaves the built-in table marked ready, and the merge is not retried.
        bInitialize = true;

        // This runs after the built-in entries so XML ids override them; for example, an icon
        // element with id 10001 replaces the first diamond entry's name.
        InitWithLocalConfig();
    }

    /// <summary>
    /// 用本地的配置文件初始化
    /// </summary>
    static void InitWithLocalConfig()
    {
        try
        {
            // A null asset skips the merge and leaves the built-in table unchanged.
            TextAsset xml = ResourceCacheManager.Instance.GetText("icon.xml.txt", AssetBundleName);
            if (xml != null)
            {
                //加载本地的XML到文档
                XmlDocument doc = new XmlDocument();
                // Any parse error is caught below and logged, and ids merged before the error keep
                // their new values. The expected shape is a "root" element whose children each
                // hold "icon" elements with id and path attributes.
                doc.LoadXml(xml.text);
                //选择递节点
                XmlNode root = doc.SelectSingleNode("root");
                if (root != null)
                {
                    //获取中间节点包含的子节点
                    XmlNodeList configs = root.ChildNodes;
                    // Children are walked in document order, so when the same id appears twice the
                    // later path wins.
                    foreach (XmlNode node in configs)
                    {
                        SetIconNode(node);
                    }
                }
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }
    }

    /// <summary>
    /// 解析
    /// </summary>
    /// <param name="root"></param>
    static void SetIconNode(XmlNode root)
    {
        if (root != null)
        {
            // SelectNodes("icon") matches only direct icon children of this node, so icon elements
            // placed straight under root are not read.
            XmlNodeList nodes = root.SelectNodes("icon");
            foreach (XmlElement e in nodes)
            {
                AddIconByXml(e);
            }
        }
    }
    /// <summary>
    /// 加入配置文件
    /// </summary>
    /// <param name="e"></param>
    static void AddIconByXml(XmlElement e)
    {
        if (e != null)
        {
            try
            {
                // A missing or non-numeric id makes XmlConvert.ToInt32 throw; the catch below logs
                // it and skips only this element.
                int id = XmlConvert.ToInt32(e.GetAttribute("id"));
                // A missing path attribute stores an empty name, which GetSpriteById then treats
                // as no icon.
                string path = e.GetAttribute("path");
                if (_Icons.ContainsKey(id))
                {
                    _Icons[id] = path;
                }
                else
                {
                    _Icons.Add(id, path);
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogException(ex);
            }
        }
    }

    public static Sprite GetSpriteById(int type)
    {
        string name = SpriteNameByIconID(type);
        // Unknown ids come back empty, so they yield null without any asset lookup.
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        else
        {
            // Sprites in the bundle take precedence. Only when that lookup returns null is the
            // same string tried with Resources.Load, so an entry may be either a bundle sprite
            // name or a Resources path.
            Sprite sprite = ResourceCacheManager.Instance.GetSprite(name, IconIDConfig.AssetBundleName);
            if (sprite == null)
            {
                sprite = Resources.Load<Sprite>(name);
            }

            return sprite;
        }
    }

    /// <summary>
    /// 用id获取一个地址
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string SpriteNameByIconID(int id)
    {
        // The first lookup builds the table, so callers do not need to call Initialize themselves.
        if (!bInitialize)
        {
            Initialize();
        }

        if (_Icons.ContainsKey(id))
        {
            return _Icons[id];
        }
        else
        {
            // Returned for any id not in the table; GetSpriteById maps it to a null sprite.
            return string.Empty;
        }
    }
}
