using UnityEngine;

namespace HundredBeef
{
    /// <summary>
    /// 描述：筹码的逻辑数据
    /// 创建时间：8/18/2015 11:06:34 AM
    /// </summary>
    public class CoinBtnUIMgr : Singleton<CoinBtnUIMgr>
    {



    }
}
