using UnityEngine;
using Tools;
namespace FiveBlessing
{
    public class GameStart : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

            // Spawns the main game prefab from the resource cache when this object starts.
            GameObject main = GameObject.Instantiate(HNSingleton<ResourceCacheManager>.Instance.GetGameObject("FiveBlessings", 0));
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
