using System;
using UnityEngine;

public class SDKBase
{
	public static PlatformType currentPlatorm = PlatformType.DalmeDor;
	public static string path
	{
		get
		{
			string text = Application.dataPath;
			// Throws if dataPath lacks "/Assets" (IndexOf returns -1).
			text = text.Substring(0, text.IndexOf("/Assets"));
			// Folder sits beside Assets, not inside it.
			return text + "/BuildConfig/IOS";
		}
	}
}
