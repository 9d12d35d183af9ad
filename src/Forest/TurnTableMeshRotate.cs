/*
 * Spins the object about its local y axis at speed degrees per second, scaled by frame time.
 */
using UnityEngine;

namespace Forest
{
    public class TurnTableMeshRotate : MonoBehaviour
    {

        public float speed = 0f;

        // Update is called once per frame
        void Update()
        {
            float rotateSpeed = speed * Time.deltaTime;
            transform.localEulerAngles += new Vector3(0, rotateSpeed, 0);
        }
    }
}
