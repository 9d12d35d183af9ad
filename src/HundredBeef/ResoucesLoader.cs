/*
 * Looks up cached assets by bare name in ResourceCacheManager, keeping only the part of a path
 * after its last slash. Load instantiates a copy and attaches it to the given parent, while
 * LoadAudio returns the cached clip itself.
 */
using System;
using UnityEngine;
using Tools;

namespace HundredBeef {
	public class ResoucesLoader : Singleton<ResoucesLoader> {
		public GameObject Load( string path, Transform parent = null ) {
			int position = path.LastIndexOf("/");
			// LastIndexOf gives -1 when there is no slash, so position becomes 0 and the whole
			// name is kept; for "UI/Panel/Bet" it gives 8, so position is 9 and "Bet" is left.
			position++;
			if(position <= path.Length)
			{
				path = path.Substring(position, path.Length-position);
			}
			UnityEngine.Object result = HNSingleton<ResourceCacheManager>.Instance.GetGameObject(path, 0);

			bool isExit = result == null ? false : true;
			if( isExit == false ) {
				Debug.LogError("不存在的资源:" + path);
				return null;
			}
				
			GameObject clone = UnityEngine.Object.Instantiate (result) as GameObject;
			clone.name = path;
			clone.transform.parent = parent;
			if(parent != null) {
				clone.transform.localPosition = Vector3.zero;
				clone.transform.localScale = Vector3.one;
			}
			return clone;
		}

		public AudioClip LoadAudio(string name){
			int position = name.LastIndexOf("/");
			position++;
			if(position <= name.Length)
			{
				name = name.Substring(position, name.Length-position);
			}
			AudioClip result = HNSingleton<ResourceCacheManager>.Instance.GetAudio(name, 0);
		
			return result;
		}

	}
}
