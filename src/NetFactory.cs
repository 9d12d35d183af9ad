/*
 * Pools the net effects shown where a bullet hits. SetNet takes the first idle Net from NetList,
 * or loads a new one under the scene's bullet list when the list is empty. It places the net at
 * the hit point, plays the animation chosen by type and starts the net's EndLife coroutine. After
 * its delay, EndLife calls recycleNet, which puts the net back into NetList and hides it for the
 * next SetNet.
 */
using System.Collections.Generic;
using Tools;
using UnityEngine;


public class NetFactory : HNSingleton<NetFactory>
{

    /// <summary>
    /// Holds idle, inactive nets only. SetNet takes nets from index 0 and recycleNet appends at the
    /// end, so the oldest recycled net is reused first.
    /// </summary>
    public List<WuKongWithSeaEx.Net> NetList = new List<WuKongWithSeaEx.Net>();

    public NetFactory()
    {

    }

    /// <summary>
    /// 创建一个对象
    /// </summary>
    /// <returns></returns>
    private WuKongWithSeaEx.Net CreateNet()
    {
        // New nets start hidden so that they match pooled ones; SetNet activates both kinds in the
        // same way.
        GameObject netObj = WuKongWithSeaEx.ResourcesLoader.instance.Load("net", WuKongWithSeaEx.FishGameScene.instance.bulletList, true);
        WuKongWithSeaEx.Net scp_ = netObj.GetComponent<WuKongWithSeaEx.Net>();
        scp_.gameObject.SetActive(false);

        return scp_;
    }

    /// <summary>
    /// 获取第一个对象
    /// </summary>
    /// <param name="IsRemove">是否删除</param>
    /// <returns></returns>
    private WuKongWithSeaEx.Net QurryNetExsit(bool IsRemove)
    {
        WuKongWithSeaEx.Net _net = null;

        //队列中是否存在的对象，返回一个空闲的，把它移除，然后返回给调用方
        if (NetList.Count > 0)
        {
            _net = NetList[0];
            if (IsRemove)
            {
                NetList.RemoveAt(0);
            }
        }

        return _net;
    }

    /// <summary>
    /// 显示渔网特效
    /// </summary>
    /// <param name="fish"></param>
    /// <param name="hitPoint"></param>
    /// <param name="type"></param>
    public void SetNet(WuKongWithSeaEx.Fish fish, Vector3 hitPoint, int type)
    {
        WuKongWithSeaEx.Net net_ = QurryNetExsit(true);
        if (net_ == null)
        {
            net_ = CreateNet();
        }

        net_.gameObject.SetActive(true);
        net_.gameObject.name = "net";
        net_.gameObject.transform.position = hitPoint;
        net_.gameObject.transform.localEulerAngles = new Vector3(0, 270, 0);
        // The world position is set first and then the local z is forced to 0, so the net keeps
        // the hit point's x and y but lies flat in its parent's plane.
        net_.gameObject.transform.localPosition = new Vector3(net_.gameObject.transform.localPosition.x, net_.gameObject.transform.localPosition.y, 0);

        net_.amimator.Play("net" + type);
        // The coroutine runs on the net itself, so its own EndLife returns it to this pool.
        net_.StartCoroutine(net_.EndLife());
    }

    /// <summary>
    /// 回收该对象
    /// </summary>
    public void recycleNet(WuKongWithSeaEx.Net net)
    {
        NetList.Add(net);
        net.gameObject.SetActive(false);
    }

    /// <summary>
    /// 清空队列
    /// </summary>
    public void ClearNetList()
    {
        // This only drops the pooled references and does not destroy the GameObjects.
        NetList.Clear();
    }

}
