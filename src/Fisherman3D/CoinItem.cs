/*
 * Shows a coin icon above a gun platform and moves it through the platform's three coin frames
 * before removing it. GetInstance either reuses a child named CoinItem under coinFrm1 or loads a
 * new one there, and init clones the coinImageDemo template under the item. Awake schedules
 * removal after three seconds and a move once per second, which reparents the item according to
 * its intFrm counter.
 */
using UnityEngine;
namespace Fisherman3D {
public class CoinItem : MonoBehaviour
{
    public Transform coinImageDemo;

    /// <summary>
    /// Counts moves: 0 at start, 1 under coinFrm2 and 2 under coinFrm3; it stops rising at 2.
    /// </summary>
    public int intFrm = 0;
 
    private GunPlatform platTranform;

    public static CoinItem GetInstance(GunPlatform plat)
    {
        CoinItem item = null;
        Transform coinTransform = plat.coinFrm1.transform.Find("CoinItem");
        if (coinTransform != null)
        {
            item = coinTransform.GetComponent<CoinItem>();
            if (item != null)
            {
                item.init();
                return item;
            }
        }

        GameObject go = ResourcesLoader.instance.Load("CoinItem", plat.coinFrm1.transform);
        // A new item sits at local (0, 67, 100) under coinFrm1, the same offset that ItemMove uses
        // after each reparent.
        go.transform.localPosition = new Vector3(0, 67, 100);
        go.transform.localEulerAngles = Vector3.zero;
        item = go.GetComponent<CoinItem>();

        if (item == null)//添加出错
        {
            return null;
        }
        item.init();
        item.platTranform = plat;

        return item;
    }

    public void init()
    {
        // Each init call adds another clone, so a reused item gains one more coin image per call.
        GameObject go = GameObject.Instantiate(coinImageDemo.gameObject) as GameObject;
        go.transform.parent = this.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, Bullect.depth);
        go.SetActive(true);
    }

    public void Awake()
    {

        intFrm = 0;
        // With moves at 1 s and 2 s and removal at 3 s, the item stays about a second under each
        // frame.
        this.Invoke("DestroyGameObject", 3);
        InvokeRepeating("ItemMove", 1.0f, 1.0f);


    }
    private void ItemMove()
    {
        if (intFrm < 2)
            intFrm ++;

        if (intFrm == 1)
        {
            transform.parent = platTranform.coinFrm2;
        }

        if (intFrm == 2)
        {
            transform.parent = platTranform.coinFrm3;
        }
        transform.localPosition = new Vector3(0, 67, 100);
    }
    private void DestroyGameObject() {
        Destroy(gameObject);
        intFrm = 0;
    }
}
}
