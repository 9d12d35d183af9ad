/*
 * At scene start, instantiates the JewelsMazeGameUI prefab from the ResourceCacheManager cache;
 * nothing else happens per frame.
 */
using UnityEngine;
using Tools;
//---------------------------------------------------------------
//	  // 游戏启动初始加载，使用场景预设体   
//---------------------------------------------------------------
namespace JMGame{
	public class GameStart : MonoBehaviour
	{
		void Start(){
			//初始化加载场景预设
			GameObject jewelsMazeUIPrefab=Instantiate (HNSingleton<ResourceCacheManager>.Instance.GetGameObject ("JewelsMazeGameUI", 0));
		}

		void Update(){

		}
	}
}
