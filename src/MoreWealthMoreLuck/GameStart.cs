/*
 * On Awake, creates one instance of the "GameUI" prefab taken from the ResourceCacheManager cache;
 * the new object is not kept in a field.
 */
using UnityEngine;
using Tools;

namespace MoreWealthMoreLuck {
    public class GameStart : MonoBehaviour
    {

        void Awake()
        {

            GameObject gameui = (GameObject)Instantiate(HNSingleton<ResourceCacheManager>.Instance.GetGameObject("GameUI"));//预制体  
        }
    }
}
