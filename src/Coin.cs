/*
 * Two seconds after the object starts, a coroutine logs an error and then tweens it with DOTween
 * over three seconds to the raw muzzle position of GameManager.instance.myGun.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using Fisherman3D;

public class Coin : MonoBehaviour {


    public Coin()
    { }
	void Start () {
        StartCoroutine( Qidong());
	}
    IEnumerator Qidong()
    {
        Debug.LogError("ffff");
        yield return new WaitForSeconds(2f);

        transform.DOMove(GameManager.instance.myGun.shootPoint(1), 3, false);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
