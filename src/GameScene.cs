/*
 * Holds three indices with public get and set access: a key point, a game scene and a destination
 * point. The destination starts at -1.
 */
using UnityEngine;
/// <summary>
/// 游戏场景管理器
/// </summary>
public class GameScene : MonoBehaviour
{
    private int _kpidx;         //key point下标
    private int _gameidx;       //游戏场景下标
    private int _dstidx = -1;

    public int PointIdx
    {
        get { return _kpidx; }
        set { _kpidx = value; }
    }

    public int GameIdx
    {
        get { return _gameidx; }
        set { _gameidx = value; }
    }

    public int DstPointIdx
    {
        get { return _dstidx; }
        set { _dstidx = value; }
    }
}
