/*
 * Holds client settings fetched from the platform's service-info endpoint. These are
 * customer-service contact strings and share text/links, which start from built-in defaults, plus
 * a table of per-feature on/off flags. RequestServiceInfo, RequestShareInfo and
 * RequestFeatureConfig each post to the same WebConfig URL with a different action value, and
 * their download callbacks ignore failed requests and hand the response text to a parser. Service
 * and share replies both go through ParseServiceInfo, which overwrites only the fields the reply
 * supplies, while the feature reply fills IconDic, which FeatureIsOpen reads. Until a reply
 * arrives, or if it fails, the defaults and an empty flag table stay in effect.
 */
using Common;
using MiniJSON;
using System;
using System.Collections.Generic;
using Tools;
using UnityEngine;

namespace ClientPlat
{
    public class FeatureConfig : HNSingleton<FeatureConfig>
    {
        /// <summary>
        /// Default contact and share values stay in use until ParseServiceInfo replaces them with a
        /// non-empty server value; the fields below follow the same rule.
        /// </summary>
        public string CustomTel = "400000000";

        public string CustomSms = "400000";

        public string CustomEmail = "support@service.example";

        public string ShareUrl = "http://www.share.example";

        public string ShareContent = "一起来乐呗";

        /// <summary>
        /// No default, so this stays null until a reply supplies a non-empty ShareBgPic.
        /// </summary>
        public string ShareBgPic;

        /// <summary>
        /// Feature flags keyed by FeatureType and filled only by ParseFeatureConfig; entries are
        /// updated in place and never removed.
        /// </summary>
        private Dictionary<FeatureType, bool> IconDic = new Dictionary<FeatureType, bool>();

        /// <summary>
        /// A feature the server has not listed counts as open, so with no reply or a failed one
        /// every feature reads true; only an explicit AdrOpen false closes one.
        /// </summary>
        public bool FeatureIsOpen(FeatureType type)
        {
            if (this.IconDic.ContainsKey(type))
            {
                return this.IconDic[type];
            }
            return true;
        }

        /// <summary>
        /// A failed download returns without logging, leaving the current values as they are.
        /// </summary>
        private void ServiceInfoCallback(HNHttpDwon down)
        {
            if (down.HaveError)
            {
                return;
            }
            string jsonstr = down.GetResponseText();
            HNLogger.Log(jsonstr, null, null);
            this.ParseServiceInfo(jsonstr);
        }

        /// <summary>
        /// Values are gathered into locals and applied only after the whole reply parses. An
        /// exception, such as a missing ParaName or ParaValue key, a non-string value, or a reply
        /// that is not a JSON object (leaving dic null), therefore changes no field.
        /// </summary>
        private void ParseServiceInfo(string jsonstr)
        {
            string customtel = null;
            string customsms = null;
            string customemail = null;
            string shareurl = null;
            string sharecontent = null;
            string sharebgpic = null;
            try
            {
                Dictionary<string, object> dic = HNJson.Deserialize(jsonstr) as Dictionary<string, object>;
                if (dic.ContainsKey("content"))
                {
                    List<object> conlist = dic["content"] as List<object>;
                    // Names and values are trimmed before matching, so {"ParaName":" ShareUrl
                    // ","ParaValue":" x "} sets shareurl to "x". A name repeated in the list keeps
                    // its last non-empty value, and unmatched names are ignored.
                    for (int i = 0; i < conlist.Count; i++)
                    {
                        Dictionary<string, object> sigdic = conlist[i] as Dictionary<string, object>;
                        string ParaName = (string)sigdic["ParaName"];
                        string ParaValue = (string)sigdic["ParaValue"];
                        ParaName = ParaName.Trim();
                        ParaValue = ParaValue.Trim();
                        if (ParaName == "CustomTel" && !string.IsNullOrEmpty(ParaValue))
                        {
                            customtel = ParaValue;
                        }
                        if (ParaName == "CustomSms" && !string.IsNullOrEmpty(ParaValue))
                        {
                            customsms = ParaValue;
                        }
                        if (ParaName == "CustomEmail" && !string.IsNullOrEmpty(ParaValue))
                        {
                            customemail = ParaValue;
                        }
                        if (ParaName == "ShareUrl" && !string.IsNullOrEmpty(ParaValue))
                        {
                            shareurl = ParaValue;
                        }
                        if (ParaName == "ShareContent" && !string.IsNullOrEmpty(ParaValue))
                        {
                            sharecontent = ParaValue;
                        }
                        if (ParaName == "ShareBgPic" && !string.IsNullOrEmpty(ParaValue))
                        {
                            sharebgpic = ParaValue;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HNLogger.Log(e.Message + "\n\n" + e.StackTrace, null, null);
                return;
            }
            // Empty values were never stored in the locals, so a blank server value leaves the
            // existing default or earlier value in place.
            if (!string.IsNullOrEmpty(customtel))
            {
                this.CustomTel = customtel;
                HNLogger.Log("CustomTel:" + customtel, null, null);
            }
            if (!string.IsNullOrEmpty(customsms))
            {
                this.CustomSms = customsms;
                HNLogger.Log("CustomSms:" + customsms, null, null);
            }
            if (!string.IsNullOrEmpty(customemail))
            {
                this.CustomEmail = customemail;
                HNLogger.Log("CustomEmail:" + customemail, null, null);
            }
            if (!string.IsNullOrEmpty(shareurl))
            {
                this.ShareUrl = shareurl;
                HNLogger.Log("ShareUrl:" + shareurl, null, null);
            }
            if (!string.IsNullOrEmpty(sharecontent))
            {
                this.ShareContent = sharecontent;
                HNLogger.Log("ShareContent:" + sharecontent, null, null);
            }
            if (!string.IsNullOrEmpty(sharebgpic))
            {
                this.ShareBgPic = sharebgpic;
                HNLogger.Log("ShareBgPic:" + sharebgpic, null, null);
            }
        }

        private void FeatureConfigCallback(HNHttpDwon down)
        {
            if (down.HaveError)
            {
                return;
            }
            string jsonstr = down.GetResponseText();
            HNLogger.Log(jsonstr, null, null);
            this.ParseFeatureConfig(jsonstr);
        }

        /// <summary>
        /// Unlike ParseServiceInfo, each entry is written to IconDic as soon as it is read, so an
        /// exception part way through keeps the flags already stored.
        /// </summary>
        private void ParseFeatureConfig(string jsonstr)
        {
            try
            {
                Dictionary<string, object> dic = HNJson.Deserialize(jsonstr) as Dictionary<string, object>;
                if (dic.ContainsKey("content"))
                {
                    List<object> conlist = dic["content"] as List<object>;
                    for (int i = 0; i < conlist.Count; i++)
                    {
                        Dictionary<string, object> sigdic = conlist[i] as Dictionary<string, object>;
                        string AttrKey = ((string)sigdic["AttrKey"]).Trim();
                        bool AdrOpen = false;
                        // The cast needs a JSON boolean; a string such as "true" throws
                        // InvalidCastException, which the outer catch turns into the end of the
                        // whole loop.
                        AdrOpen = (bool)sigdic["AdrOpen"];
                        FeatureType type;
                        try
                        {
                            // Enum.Parse is case-sensitive and also accepts numeric text, so "2"
                            // yields value 2. A name not in FeatureType throws ArgumentException,
                            // which skips just this entry.
                            type = (FeatureType)Enum.Parse(typeof(FeatureType), AttrKey);
                        }
                        catch (ArgumentException)
                        {
                            HNLogger.Log("unknown feature key:" + AttrKey, "FeatureConfig", "ParseFeatureConfig");
                            continue;
                        }
                        string str = string.Format("add {0}:{1}", type.ToString(), AdrOpen);
                        HNLogger.Log(str, "FeatureConfig", "ParseFeatureConfig");
                        // Update-or-add lets a later duplicate AttrKey, or a later request,
                        // overwrite an earlier flag.
                        if (this.IconDic.ContainsKey(type))
                        {
                            this.IconDic[type] = AdrOpen;
                        }
                        else
                        {
                            this.IconDic.Add(type, AdrOpen);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HNLogger.Log(e.Message + "\n\n" + e.StackTrace, null, null);
            }
        }

        /// <summary>
        /// Returns at once. The reply lands in FeatureConfigCallback, and FeatureIsOpen keeps
        /// returning true for unlisted features until then.
        /// </summary>
        public void RequestFeatureConfig()
        {
            HNHttpDwon FeatureConfigHttp = HNHttpDwon.DoPost(HNSingleton<WebConfig>.Instance.GetServiceInfoUrl(), this.FeatureConfigCallback);
            FeatureConfigHttp.Tag = "GetFeatureConfig";
            FeatureConfigHttp.AddPostParam("action", "GetFeatureConfig");
            FeatureConfigHttp.AddPostParam("key", string.Empty);
            FeatureConfigHttp.StartDown();
        }

        public void RequestServiceInfo()
        {
            HNHttpDwon ServiceInfoHttp = HNHttpDwon.DoPost(HNSingleton<WebConfig>.Instance.GetServiceInfoUrl(), this.ServiceInfoCallback);
            ServiceInfoHttp.Tag = "GetServiceInfo";
            ServiceInfoHttp.AddPostParam("action", "GetServiceInfo");
            ServiceInfoHttp.AddPostParam("key", string.Empty);
            ServiceInfoHttp.StartDown();
        }

        /// <summary>
        /// The share reply is handed to ParseServiceInfo, so it is read as ParaName/ParaValue pairs
        /// and can set any of the six contact or share fields.
        /// </summary>
        public void RequestShareInfo()
        {
            HNHttpDwon GetShareInfoHttp = HNHttpDwon.DoPost(HNSingleton<WebConfig>.Instance.GetServiceInfoUrl(), delegate(HNHttpDwon down)
            {
                this.GetShareInfoCallback(down);
            });
            GetShareInfoHttp.Tag = "GetShareInfo";
            GetShareInfoHttp.AddPostParam("action", "GetShareInfo");
            GetShareInfoHttp.AddPostParam("key", string.Empty);
            GetShareInfoHttp.StartDown();
        }

        private void GetShareInfoCallback(HNHttpDwon down)
        {
            if (down.HaveError)
            {
                return;
            }
            string jsonstr = down.GetResponseText();
            HNLogger.Log(jsonstr, null, null);
            this.ParseServiceInfo(jsonstr);
        }
    }
}
