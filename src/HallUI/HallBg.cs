/*
 * Caches the RawImage components of the child objects named Hall and Room once, in Awake, so the
 * component's methods can reach both background images without looking them up again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    public class HallBg : MonoBehaviour
    {

        RawImage imgHall;
        RawImage imgRoom;
        //播放层级控制标记
        bool IsPlayingHall = false;
        bool IsPlayingRoom = false;

        void Awake()
        {
            FindChild();
        }

        void FindChild()
        {
            imgHall = transform.Find("Hall").GetComponent<RawImage>();
            imgRoom = transform.Find("Room").GetComponent<RawImage>();
        }

        public void PlayHall()
        {
            

        }

        public void PlayRoom()
        {
          

        }
    }
}
