/*
 * Spins this light at speed degrees per second while the controller is Stoped and twice that while
 * Rotating; it stays still in Waiting or when no controller exists.
 */
using UnityEngine;

namespace Roulette
{
    public class RouletteLight : MonoBehaviour
    {
        [SerializeField]
        float speed = 180;

        // Update is called once per frame
        void Update()
        {
            if (HallGoldRouletteControl.Instance != null && HallGoldRouletteControl.Instance.state == RunState.Stoped)
            {
                transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
            }
            if (HallGoldRouletteControl.Instance != null && HallGoldRouletteControl.Instance.state == RunState.Rotating)
            {
                transform.Rotate(new Vector3(0, 0, speed * 2 * Time.deltaTime));
            }
        }
    }
}
