/*
 * Blocks locking of fish that pass at or behind this object. On entering the trigger, a fish whose
 * z is not below map's z gets trigger height 0, has canLock set to false and loses any seat lock.
 * On exit, any fish gets height 4000 and canLock true.
 */
using UnityEngine;

namespace Fisherman3D
{
	public class ShiTouColider : MonoBehaviour 
	{
        public Transform map;
        public float y;
		void OnTriggerEnter(Collider other)
		{
            string name = other.name;
            name = other.transform.parent.name;
            if (name.Contains("fish"))
			{
                Fish fish = other.transform.parent.Find("fish").GetComponent<Fish>();
                //相对于石头在石头前面的鱼不受影响
                if (fish.transform.position.z < map.position.z) return;
                fish.trigger.height = 0f;
                fish.canLock = false;
                LockFish.CancelLockFish(fish);
			}
		}

        void OnTriggerExit(Collider other)
        {
            string name = other.name;
            name = other.transform.parent.name;
            if (name.Contains("fish"))
            {
                Fish fish = other.transform.parent.Find("fish").GetComponent<Fish>();
                fish.trigger.height = 4000f;
                fish.canLock = true;
            }
        }
	}
}
