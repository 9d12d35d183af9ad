/*
 * Static registry of DOTweenPath objects by integer key, created on first Add; the first path
 * stored for a key wins, and GetPath returns null for unknown keys.
 */
using System.Collections.Generic;
using DG.Tweening;

namespace WuKongWithSeaEx
{
	public class FishPathDic
	{	
		public static Dictionary<int,DOTweenPath> fishPaths;

		public static void Add (int key,DOTweenPath path)
		{
			if (fishPaths == null) {
				fishPaths = new Dictionary<int, DOTweenPath> ();
			}
			if (fishPaths.ContainsKey (key)) {
				return;
			}

			fishPaths.Add (key, path);
		}

		public static DOTweenPath GetPath (int key)
		{
			if (fishPaths != null && fishPaths.ContainsKey (key)) {
				return fishPaths [key];
			}
			return null;
		}
	}
}
