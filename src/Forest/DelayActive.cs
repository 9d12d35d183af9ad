/*
 * Turns on each listed GameObject once its delay, counted in scaled seconds from Start, has
 * passed, then disables itself. DelayObjects and DelaySetttings are matched by index, and each
 * object is turned on only once.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Forest
{
    public class DelayActive : MonoBehaviour
    {
        private float t;
        public List<GameObject> DelayObjects = new List<GameObject>();
        public List<float> DelaySetttings = new List<float>();
        /// <summary>
        /// One flag per delay. It is created in Start, so entries added to DelaySetttings after
        /// Start have no flag.
        /// </summary>
        List<bool> DelayRecords = new List<bool>();
        void Start()
        {
            t = 0;
            for (int i = 0; i < DelaySetttings.Count; i++)
            {
                DelayRecords.Add(false);
            }
        }

        void Update()
        {
            t += Time.deltaTime;
            for (int i = 0; i < DelaySetttings.Count; i++)
            {
                // Example: delays {0.5, 2} turn on object 0 on the first frame with t at or past
                // 0.5 and object 1 at 2 seconds. DelayObjects must be at least as long as
                // DelaySetttings.
                if (t >= DelaySetttings[i] && !DelayRecords[i])
                {
                    DelayObjects[i].SetActive(true);
                    DelayRecords[i] = true;
                }
            }
            if (IsOver())
            {
                // With an empty delay list, IsOver returns true on the first frame.
                this.enabled = false;
            }
        }

        bool IsOver()
        {
            for (int i = 0; i < DelayRecords.Count; i++)
            {
                if (!DelayRecords[i])
                    return false;
            }
            return true;
        }
    }
}
