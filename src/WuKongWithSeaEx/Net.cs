/*
 * Plays a net effect at a hit point and returns it to the NetFactory pool after 0.5 seconds.
 * GetInstance always loads a new object, but EndLife still recycles it into the same pool that
 * SetNet reuses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tools;

namespace WuKongWithSeaEx
{
    public class Net : MonoBehaviour
    {

        public Animator amimator;

        public static Net GetInstance(Fish fish, Vector3 hitPoint, int type)
        {
            GameObject gameobject = ResourcesLoader.instance.Load("net", FishGameScene.instance.bulletList, true);
            gameobject.SetActive(true);
            gameobject.name = "net";
            gameobject.transform.position = hitPoint;
            gameobject.transform.localEulerAngles = new Vector3(0, 270, 0);
            gameobject.transform.localPosition = new Vector3(gameobject.transform.localPosition.x, gameobject.transform.localPosition.y, 0);
            Net n = gameobject.GetComponent<Net>();
            n.amimator.Play("net" + type);
            n.StartCoroutine(n.EndLife());
            return n;
        }

        /// <summary>
        /// Runs on the net's own GameObject. If the net is deactivated during the wait, the
        /// coroutine stops and the net is not recycled.
        /// </summary>
        public IEnumerator EndLife()
        {
            yield return new WaitForSeconds(0.5f);
            HNSingleton<NetFactory>.Instance.recycleNet(this);
        }
    }
}
