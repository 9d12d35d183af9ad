/*
 * Destroys its GameObject in the first Update where every ParticleSystem on it or its children is
 * stopped; with no particle systems it is destroyed on the first Update.
 */
using UnityEngine;

namespace EastSeaCatching
{
    public class EffectBase : MonoBehaviour
    {

        ParticleSystem[] particleSystems;
        // Use this for initialization
        void Start()
        {
            particleSystems = GetComponentsInChildren<ParticleSystem>();
        }

        // Update is called once per frame
        void Update()
        {
            bool r = true;
            foreach (ParticleSystem p in particleSystems)
            {
                if (!p.isStopped)
                {
                    r = false;
                }
            }
            if (r)
            {

                Destroy(gameObject);
            }
        }
    }
}
