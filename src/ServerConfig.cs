/*
 * Holds server settings read from one platform XML element: maintenance status, login notice
 * settings, a list of server URLs, an iOS approval server and a set of numeric feature keys that
 * the flag properties test. ReadDateFromXml must run before SelectServer. SelectServer returns the
 * approval server during iOS approval and otherwise walks the URL list round-robin. Advertisement
 * and notice nodes are passed on to their own parsers.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ServerConfig
{
	private enum ServerStatusType
	{
		kServerStatusNormal,
		kServerStatusMaintain
	}

	private enum FunctionKeyType
	{
		kLuckyTurntable = 1001,
		kNoviceCard,
		kPointCard,
		kRankBar,
		kPayAli = 2001,
		kPayWX,
		kUseAbReplaceResource = 1005
	}

	public AdvertiseMentManager _AdvertiseMgr = new AdvertiseMentManager();

	private string _PlatformName = string.Empty;

	private bool _IsAppleApproval;

	public string _LoginNoticeUrl = string.Empty;

	private bool _ShowLoginNotice;

	private ServerUrlNode _ApprovalServer = default(ServerUrlNode);

	private List<ServerUrlNode> _ServerList = new List<ServerUrlNode>();

	private ServerStatusType _ServerStatus;

	private int _SelectServerIndex;

	private bool _IgnoreKeys;

	private List<int> _Keys = new List<int>();

	public NoticeConfig _NoticeMgr = new NoticeConfig();

	private double _ApprovalVersion;

	/// <summary>
	/// Each flag checks the literal that matches a FunctionKeyType value; for example, 2002 is
	/// kPayWX. While keys are ignored, ContainKey answers false for all of them.
	/// </summary>
	public bool UseWxPay => ContainKey(2002);

	public bool UseAliPay => ContainKey(2001);

	public bool UseAbReplaceResource => ContainKey(1005);

	public bool LuckyTurntableOpend => ContainKey(1001);

	public bool NoviceCardOpend => ContainKey(1002);

	public bool PointCardOpend => ContainKey(1003);

	public bool RankBarOpened => ContainKey(1004);

	public bool ShowFastLogin => _IsAppleApproval;

	public bool IsAppleApproval
	{
		get
		{
			if (_PlatformName.Equals("ios"))
			{
				// Approval applies only on the ios platform, and only when isAppleApproval was
				// true and the parsed ApprovalVersion is below this fixed constant.
				return _IsAppleApproval && 2.8099900000002527 > _ApprovalVersion;
			}
			return false;
		}
	}

	public int ServerIndex => _SelectServerIndex;

	public bool ShowLoginNotice => _ShowLoginNotice;

	/// <summary>
	/// Only status 0 allows login; 1 or any other parsed number does not.
	/// </summary>
	public bool couldLogin => _ServerStatus == ServerStatusType.kServerStatusNormal;

	public ServerConfig()
	{
		// Key 1005 is on by default, so UseAbReplaceResource is true until a keys node replaces
		// the list.
		_Keys.Add(1005);
	}

	public bool ContainKey(int key)
	{
		if (_IgnoreKeys)
		{
			return false;
		}
		foreach (int key2 in _Keys)
		{
			if (key2 == key)
			{
				return true;
			}
		}
		return false;
	}

	public bool ReadDateFromXml(XmlElement node)
	{
		if (node != null)
		{
			// Re-reading replaces the URL list and resets the selection index. Attributes left out
			// keep their earlier values.
			_SelectServerIndex = 0;
			_PlatformName = node.GetAttribute("name");
			if (node.HasAttribute("status"))
			{
				_ServerStatus = (ServerStatusType)XmlConvert.ToInt32(node.GetAttribute("status"));
			}
			if (node.HasAttribute("showNotice"))
			{
				_ShowLoginNotice = XmlConvert.ToBoolean(node.GetAttribute("showNotice"));
			}
			if (node.HasAttribute("noticeUrl"))
			{
				_LoginNoticeUrl = node.GetAttribute("noticeUrl");
			}
			XmlNodeList xmlNodeList = node.SelectNodes("url");
			_ServerList.Clear();
			foreach (XmlElement item in xmlNodeList)
			{
				ServerUrlNode serverUrlNode = new ServerUrlNode();
				serverUrlNode.ReadDataFromXml(item);
				_ServerList.Add(serverUrlNode);
			}
			if (_PlatformName.Equals("ios"))
			{
				// On ios both attributes are required; a missing or malformed one throws out of
				// this method uncaught.
				_ApprovalVersion = XmlConvert.ToDouble(node.GetAttribute("ApprovalVersion"));
				_IsAppleApproval = XmlConvert.ToBoolean(node.GetAttribute("isAppleApproval"));
				if (_IsAppleApproval)
				{
					XmlNode xmlNode = node.SelectSingleNode("ApprovalIOS/url");
					if (xmlNode != null)
					{
						XmlElement node2 = xmlNode as XmlElement;
						_ApprovalServer.ReadDataFromXml(node2);
					}
					else
					{
						XmlElement node3 = node.SelectSingleNode("Approval/url") as XmlElement;
						_ApprovalServer.ReadDataFromXml(node3);
					}
				}
				else
				{
					XmlElement node4 = node.SelectSingleNode("Approval/url") as XmlElement;
					_ApprovalServer.ReadDataFromXml(node4);
				}
			}
			XmlNode xmlNode2 = node.SelectSingleNode("keys");
			if (xmlNode2 != null)
			{
				string innerText = xmlNode2.InnerText;
				_IgnoreKeys = XmlConvert.ToBoolean((xmlNode2 as XmlElement).GetAttribute("ignore"));
				try
				{
					string[] array = innerText.Split(',');
					// The list is cleared before parsing, so a bad entry keeps only the keys
					// before it: "1001,x,1003" yields just 1001, and empty text yields none.
					_Keys.Clear();
					string[] array2 = array;
					foreach (string s in array2)
					{
						int item2 = Convert.ToInt32(s);
						_Keys.Add(item2);
					}
				}
				catch (FormatException ex)
				{
					Debug.Log("keys error:" + ex.Message);
				}
			}
			return true;
		}
		return false;
	}

	public bool SetAdvertiseNode(XmlElement node)
	{
		return _AdvertiseMgr.ReadDataFromXml(node);
	}

	public bool SetNoticeNode(XmlElement node)
	{
		return _NoticeMgr.ParseXml(node);
	}

	public bool SelectServer(ref ServerUrlNode _select)
	{
		if (IsAppleApproval)
		{
			// The approval path ignores both the URL list and the index.
			_select.Reset(_ApprovalServer);
		}
		else
		{
			// Round-robin example: with three URLs, successive calls return entries 0, 1 and 2,
			// and the fourth call wraps back to 0. An empty list returns false.
			if (_SelectServerIndex >= _ServerList.Count)
			{
				_SelectServerIndex = 0;
			}
			if (_ServerList.Count > 0)
			{
				_select.Reset(_ServerList[_SelectServerIndex]);
				_SelectServerIndex++;
			}
			else
			{
				return false;
			}
		}
		return true;
	}
}
