/*
 * Builds the URLs for the game's web service calls by joining the WebRootAddress field with fixed
 * relative paths and query strings. Query values are escaped through EncodeQueryValue, or byte by
 * byte by UrlEncode, before they are inserted. WebRootAddress is read on every call, so a changed
 * root takes effect at once. payCallBack is static and shared by all instances, while the other
 * addresses are per-instance fields.
 */
using System;
using System.Text;
using Tools;
using UnityEngine;

namespace ClientPlat
{
	public class WebConfig : HNSingleton<WebConfig>
	{
		public string WebRootAddress = "http://10.10.1.51:8088/";

		public string HomeWebAddress;

		public string RetrievePassword = "Manage/GetPass.aspx";

		public string WelcomeNotice;

		public string DownLoadUpdateAddress;

		public string ContactUrl = string.Empty;

		public string RechargeWeb = "public/xmlhttpuser.aspx";

		/// <summary>
		/// Empty by default, so GetPayCallBackUrl returns only the root until this is assigned.
		/// </summary>
		public static string payCallBack = string.Empty;

		/// <summary>
		/// Plain concatenation adds no separator, so paths without a leading slash rely on
		/// WebRootAddress ending in "/".
		/// </summary>
		public string GetRetrievePasswordURL()
		{
			return WebRootAddress + RetrievePassword;
		}

		public string GetRechargeURL()
		{
			string text = WebRootAddress + RechargeWeb;
			return text;
		}

		public string GetPayCallBackUrl()
		{
			string text = WebRootAddress + payCallBack;
			return text;
		}

		/// <summary>
		/// Differs from GetPhoneBindUrl only in subtype=0 versus subtype=1; a phone of "+86 123" is
		/// inserted as "%2B86%20123".
		/// </summary>
		public string GetRegistCodeUrl(string phoneStr)
		{
			string format = "type=GetPhoneCode&Phone={0}&subtype=0";
			string url = string.Format("{0}public/xmlhttpuser.aspx?", WebRootAddress);
			url += string.Format(format, EncodeQueryValue(phoneStr));
			return url;
		}

		public string GetPhoneBindUrl(string phoneStr)
		{
			string format = "type=GetPhoneCode&Phone={0}&subtype=1";
			string url = string.Format("{0}public/xmlhttpuser.aspx?", WebRootAddress);
			url += string.Format(format, EncodeQueryValue(phoneStr));
			return url;
		}

		public string GetLoginPhoneBindUrl(string phoneStr)
		{
			return string.Format("{0}public/xmlhttpuser.aspx?type=GetLoginPhoneCode&Phone={1}", WebRootAddress, EncodeQueryValue(phoneStr));
		}

		/// <summary>
		/// subType is inserted as a plain integer, unescaped, while phone and code are escaped.
		/// </summary>
		public string GetCodeVerify(string phone, string code, int subType)
		{
			return string.Format("{0}public/xmlhttpuser.aspx?type=TestMob_PhoneCode&phone={1}&code={2}&subtype={3}", WebRootAddress, EncodeQueryValue(phone), EncodeQueryValue(code), subType);
		}

		public string GetResetPsdUrl(string phoneStr, string accountStr)
		{
			return string.Format("{0}public/xmlhttpuser.aspx?type=GetResetPhoneCode&Phone={1}&Account={2}", WebRootAddress, EncodeQueryValue(phoneStr), EncodeQueryValue(accountStr));
		}

		public string CheckVerifyCodeUrl(string phoneStr, string accountStr, string code)
		{
			return string.Format("{0}public/xmlhttpuser.aspx?type=TestResetPhoneCode&Phone={1}&Account={2}&code={3}", WebRootAddress, EncodeQueryValue(phoneStr), EncodeQueryValue(accountStr), EncodeQueryValue(code));
		}

		/// <summary>The new password (Pwd) goes in the POST body, not in this URL.</summary>
		public string ResetPasswordUrl(string phoneStr, string accountStr, string code)
		{
			return string.Format("{0}public/xmlhttpuser.aspx?type=ResetAccountPws&Phone={1}&Account={2}&code={3}", WebRootAddress, EncodeQueryValue(phoneStr), EncodeQueryValue(accountStr), EncodeQueryValue(code));
		}

		/// <summary>
		/// Null or empty input yields an empty string, leaving the parameter as "Phone=" with no
		/// value instead of letting Uri.EscapeDataString throw on null.
		/// </summary>
		private static string EncodeQueryValue(string value)
		{
			return string.IsNullOrEmpty(value) ? string.Empty : Uri.EscapeDataString(value);
		}

		/// <summary>
		/// GameType is built as "mixproject-android", the same string that GetGoodsList returns.
		/// </summary>
		public string getGoodsListUrl()
		{
			string text = "mixproject";
			text += "-android";
			string text2 = string.Format("public/xmlhttpuser.aspx?type=GetMobilePayConfig&GameType={0}", text);
			return WebRootAddress + text2;
		}

		public string GetGoodsList()
		{
			string text = "mixproject";
			return text + "-android";
		}

		public string getNoticeUrl()
		{
			return WebRootAddress + "/Public/XmlHttpUser.aspx?";
		}

		public string getGetGameNoticeUrl()
		{
			return WebRootAddress + "/Public/XmlHttpUser.aspx?type=GetGameNotice";
		}

		public string GetPrizeUrl()
		{
			return WebRootAddress + "/public/prizedata.ashx?";
		}

		public string GetServiceInfoUrl()
		{
			return WebRootAddress + "/public/auditconfig.ashx?";
		}

		public string GetSpreadUrl()
		{
			return WebRootAddress + "/api/tuiguang/Tuigung.ashx?";
		}

		public string GetCardPayUrl()
		{
			return WebRootAddress + "public/xmlhttpuser.aspx?";
		}

		public string GetUpLoadImageURL()
		{
			return WebRootAddress + "/public/BaseInfo.ashx";
		}

		/// <summary>
		/// The result still holds a {0} placeholder, which callers must fill with string.Format.
		/// </summary>
		public string GetDownLoadImageURL()
		{
			return WebRootAddress + "/Image/users/{0}";
		}

		/// <summary>
		/// Percent-encodes every UTF-8 byte, letters included, in lowercase hex: "A" becomes "%41"
		/// and "é" becomes "%c3%a9". A null str throws from GetBytes.
		/// </summary>
		public static string UrlEncode(string str)
		{
			StringBuilder stringBuilder = new StringBuilder();
			byte[] bytes = Encoding.UTF8.GetBytes(str);
			int index = 0;
			while (index < bytes.Length)
			{
				stringBuilder.Append("%" + bytes[index].ToString("x2"));
				index++;
			}
			return stringBuilder.ToString();
		}
	}
}
