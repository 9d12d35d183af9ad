/*
 * On start, creates a copy of the cached FruitGameUI prefab from ResourceCacheManager.
 */
using UnityEngine;
namespace FruitsSlot
{
    public class GameStart : MonoBehaviour
    {

        void Start()
        {
            GameObject Panel = Instantiate<GameObject>(Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject("FruitGameUI", 0));
        }

        void Update()
        {

        }
    }
}
