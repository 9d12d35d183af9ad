/*
 * Static helpers that copy a string's converted sbytes into an existing array, load a typed asset
 * from Resources by path, and fetch a user logo sprite by id.
 */
using UnityEngine;
using UserInterface;
using System;

namespace Content {
	public class Utils {
		
		static public void CopyStringToSbyte(string src, ref sbyte[] target) {
			sbyte[] srcBytes = Tools.HNNetToolKit.Instance.StringToSbyteArray(src);
			// Only the first srcBytes.Length elements are overwritten; Array.Copy throws if target
			// is shorter than that.
			Array.Copy(srcBytes, target, srcBytes.Length);
		}

		public static T GetResourceByPath<T>(string path) where T:UnityEngine.Object
		{
			return Resources.Load<T>(path);
		}

		public static Sprite GetSpriteById(int logoId)
		{
			return UserInfo.UserLogoIconByLogoId(logoId);
		}

	}
}
