/*
 * Destroys its game object once every particle system under it has stopped, checking each frame.
 * The systems are collected once at Start, so any added later are not watched.
 */
using UnityEngine;

namespace Fisherman3D
{
    public class EffectBase : MonoBehaviour
    {
        private ParticleSystem[] particleSystems;
        void Start()
        {
            particleSystems = GetComponentsInChildren<ParticleSystem>();
        }

        void Update()
        {
            bool isAllstop = true;
            foreach (ParticleSystem particle in particleSystems)
            {
                if (!particle.isStopped)
                {
                    isAllstop = false;
                }
            }
            if (isAllstop)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
