/*
 * Shows a net effect at a hit point. It loads prefab "net" for NetType 0, otherwise "net" plus the
 * number, plays the animation state "net" plus AnimPlayType, and destroys the object 0.5 s later.
 */
using UnityEngine;
using System.Collections;

namespace EastSeaCatching
{
    public class Net : MonoBehaviour {
        public Animator amimator;
        public static Net GetInstance(Fish fish,Vector3 hitPoint,int AnimPlayType, int NetType)
        {
            GameObject tr = null;
            if (NetType == 0)
            {
                tr = ResourcesLoader.instance.Load("net", FishGameScene.instance.bulletList);
            }
            else
            {
                tr = ResourcesLoader.instance.Load("net" + NetType.ToString(), FishGameScene.instance.bulletList);
            }
            tr.SetActive(true);
            tr.name = "net";
            tr.transform.position = hitPoint;
            // The world position is set first, then the local z is forced to 0 so the net lies in
            // the bullet list's plane.
            tr.transform.localPosition = new Vector3(tr.transform.localPosition.x, tr.transform.localPosition.y, 0);
            Net net = tr.GetComponent<Net>();

            net.amimator.Play("net" + AnimPlayType + "");
            net.StartCoroutine(net.EndLife());
            return net;
        }

        /// <summary>
        /// The net is destroyed, not pooled, so every hit loads a new instance.
        /// </summary>
        IEnumerator EndLife()
        {
            yield return new WaitForSeconds(0.5f);
            GameObject.Destroy(this.gameObject);
        }
    }
}
