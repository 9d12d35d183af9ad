/*
 * Instantiates the cached game UI prefab from ResourceCacheManager once, when this object starts,
 * and does not keep the returned instance.
 */
using UnityEngine;
using Tools;


namespace ColorFul
{
	public class GameStart : MonoBehaviour
	{
		public GameStart(){

		}

		private void Start(){
			GameObject go = (GameObject)Object.Instantiate (HNSingleton<ResourceCacheManager>.Instance.GetGameObject ("ColorfulFruitGameUI", 0));
		}

		private void Update(){

		}
	}
}
