/*
 * Keeps a table from numeric error codes to display text. The table is filled from a language XML
 * file under the asset root and refreshed from a URL when the configured version is newer.
 * InitWithConfigNode chooses between reading that local file and starting a download. The download
 * callback parses the response, merges it into the table and saves it as the new local file.
 * ShowErrorCode and QuerryErrorCodeString read the table, which only gains entries or has them
 * overwritten.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using Tools;
using System.Collections.Generic;
using AssetsManager;

public class Language : HNSingleton<Language>
{
    private Dictionary<int, string> _ErrorDic= new Dictionary<int, string>();
    public Language()
    {
    }

    /// <summary>
    /// Returns 1 when a download was started, 0 when codes were read locally, and -1 only when the
    /// fallback read reports failure. On the download path the method returns before the table is
    /// filled, so lookups stay empty until the callback runs.
    /// </summary>
    public int InitWithConfigNode(XmlElement e)
    {
        string loacalFilePath = getLoacalFilePath();
        try
        {
            if (e != null)
            {
                if (!File.Exists(loacalFilePath))
                {
                    this.RequestConfig(e.InnerText);
                    return 1;
                }
                else
                {
                    // This is the version wanted by the config node. With 1.2 here and 1.1 in the
                    // file's root, the file is replaced by a download; with equal versions it is
                    // kept.
                    double localVersion = XmlConvert.ToDouble(e.GetAttribute("version"));
                    XmlDocument doc = new XmlDocument();
                    // A null resolver keeps Load from fetching external DTDs or entities.
                    doc.XmlResolver = null;
                    doc.Load(loacalFilePath);
                    XmlElement root = doc.SelectSingleNode("root") as XmlElement;
                    if (root != null)
                    {
                        double curVersion = XmlConvert.ToDouble(root.GetAttribute("version"));
                        if (localVersion > curVersion)
                        {
                            this.RequestConfig(e.InnerText);
                            return 1;
                        }
                        else
                        {
                            this.ReadErrorCodeFromXmlDocument(doc);
                            return 0;
                        }
                    }
                    else
                    {
                        this.RequestConfig(e.InnerText);
                        return 1;
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogError(ex.Message);
        }
        // Also reached with a null config node. A missing file counts as success, so the result is
        // then 0 with an empty table.
        return (this.ReadErrorCodeFromFile(loacalFilePath) ? 0 : -1);
    }

    private void RequestConfig(string url)
    {
        HNHttpDwon down = HNHttpDwon.DoGet(url, OnRequestConfigCallBack);
        down.StartDown();
    }

    private void OnRequestConfigCallBack(HNHttpDwon down)
    {
        // A failed download leaves both the table and the local file unchanged.
        if (down.HaveError)
        {
            UnityEngine.Debug.Log("");
        }
        else
        {
            try
            {
                string s = down.GetResponseText();
                // Parsing, merging and saving are handed to Loom.DispatchToMainThread instead of
                // running in this callback.
                Loom.DispatchToMainThread(() =>
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(s);
                    this.ReadErrorCodeFromXmlDocument(doc);
                    string loacalFilePath = getLoacalFilePath();
                    // Saving after the merge lets the next InitWithConfigNode find this file and
                    // compare its root version.
                    doc.Save(loacalFilePath);
                }, false, true);
            }
            catch (System.Exception ex)
            {
                ex.ToString();
            }
        }
    }

    private string getLoacalFilePath()
    {
        return AssetManager.Instance.GetReadRelativeRoot() + "/AssetBundles/language.xml";
    }

    private bool ReadErrorCodeFromFile(string file)
    {
        if (File.Exists(file))
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(file);
            return this.ReadErrorCodeFromXmlDocument(doc);
        }
        // A missing file counts as success, with nothing loaded.
        return true;
    }
	///  显示错误码,条例如下 Language.Instance.ShowErrorCode();
    public void ShowErrorCode(int Code)
    {
        string strMsg =QuerryErrorCodeString(Code);
        // Unknown codes map to an empty string, so no popup appears for them.
        if (!string.IsNullOrEmpty(strMsg))
        {
            ShowPopLanguageMsg(strMsg);
        }
    }

    private void ShowPopLanguageMsg(string msg)
    {
        PopMessageView.Instance.ShowPopMessage(msg,1);
    }

    ///  获得错误码字符串文本  条例如下 Language.Instance.QuerryErrorCodeString()
    public string QuerryErrorCodeString(int Code)
    {
        if (this._ErrorDic.ContainsKey(Code))
        {
            return this._ErrorDic[Code];
        }
        return string.Empty;
    }

    private bool ReadErrorCodeFromXmlDocument(XmlDocument doc)
    {
        if (doc != null)
        {
            // Walks from the first item under root/ErrorCode through its following siblings. The
            // walk stops at the first sibling that is not an element, such as a comment, because
            // the as cast then yields null.
            XmlElement item = doc.SelectSingleNode("root/ErrorCode/item") as XmlElement;
            while (item != null)
            {
                // A missing or non-numeric code attribute makes XmlConvert.ToInt32 throw out of
                // this method.
                int code = XmlConvert.ToInt32(item.GetAttribute("code"));
                string lan = item.GetAttribute("lan");
                // Later entries win: two items with code 101 leave the second one's text, and
                // codes absent from this document keep their earlier text.
                if (this._ErrorDic.ContainsKey(code))
                {
                    this._ErrorDic[code] = lan;
                }
                else
                {
                    this._ErrorDic.Add(code, lan);
                }
                item = item.NextSibling as XmlElement;
            }
            return true;
        }
        return false;
    }
}
