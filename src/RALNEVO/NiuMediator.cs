/*
 * Passes the per-group hand values to NiuView whenever ShowNiuNum is raised.
 */
using UnityEngine;

namespace RALNEVO
{
    /// <summary>
    /// 显示每张牌的牌型
    /// </summary>
    public class NiuMediator:MediatorBehaviour<NiuView>
    {
        protected override void AddListener()
        {
            base.AddListener();
            //initNiuNiu
            Dispatcher.Instance.AddListener(ViewEvent.ShowNiuNum,ShowNiuNum);
        }
        
        protected override void RemoveListener()
        {
            base.RemoveListener();
            //init牛
            Dispatcher.Instance.RemoveListener(ViewEvent.ShowNiuNum, ShowNiuNum);
        }

        void ShowNiuNum(object payload)
        {
            int[] nnum = payload as int[];
            // A bad payload is only logged. The view is still called, with null.
            if (nnum==null)
            {
                Debug.LogError("牛牛数据不对！");
            }
            view.ShowNiuNum(nnum);
        }
    }
}
