/*
 * Shows a short-lived net effect. GetInstance loads "net" under the bullet list, puts it at the
 * hit point, plays the "net<type>" animation state and destroys it after half a second.
 */
using System.Collections;
using UnityEngine;


namespace BelveNia
{
    public class Net : MonoBehaviour
    {
        public Animator amimator;

        public static Net GetInstance(Fish fish, Vector3 hitPoint, int type)
        {
            var go = ResourcesLoader.instance.Load("net", FishGameScene.instance.bulletList);
            go.SetActive(true);
            go.name = "net";
            go.transform.position = hitPoint;
            // Keeps the hit point's world x and y but sets z to 0 relative to the bullet list.
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
            Net net = go.GetComponent<Net>();
            net.amimator.Play("net" + type + "");
            // Started on the net itself, so the timer lives and dies with the net's object.
            net.StartCoroutine(net.EndLife());
            return net;
        }

        IEnumerator EndLife()
        {
            yield return new WaitForSeconds(0.5f);
            Destroy(gameObject);
        }
    }
}
