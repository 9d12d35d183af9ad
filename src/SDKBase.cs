/*
 * Holds a static platform setting and derives the BuildConfig/IOS path beside the project's Assets
 * folder.
 */
using System;
using UnityEngine;

public class SDKBase
{
	public static PlatformType currentPlatorm = PlatformType.DalmeDor;
	public static string path
	{
		get
		{
			string projectPath = Application.dataPath;
			// Cuts at the first "/Assets"; without it IndexOf returns -1 and Substring throws.
			projectPath = projectPath.Substring(0, projectPath.IndexOf("/Assets"));
			return projectPath + "/BuildConfig/IOS";
		}
	}
}
