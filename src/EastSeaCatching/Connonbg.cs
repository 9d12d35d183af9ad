/*
 * Holds two public handlers on a cannon child object; neither changes any state.
 */
using UnityEngine;

namespace EastSeaCatching
{
    public class Connonbg : MonoBehaviour
    {
        public void ShootButtel()
        {
            Connon c = transform.parent.GetComponent<Connon>();
        }

        public void ShootOver()
        {

        }
    }
}
