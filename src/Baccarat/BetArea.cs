using UnityEngine;

namespace Baccarat
{
    public class BetArea : MonoBehaviour
    {
        // Use this for initialization
        void Start ()
        {

        }

        // Update is called once per frame
        void Update () {

        }

        /// <summary>
        /// Anything that enters or leaves the trigger is destroyed. It needs a trigger collider
        /// here and a Rigidbody on one side.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            MonoBehaviour.Destroy(other.gameObject);
        }

        void OnTriggerExit(Collider other)
        {
            MonoBehaviour.Destroy(other.gameObject);
        }
    }
}
