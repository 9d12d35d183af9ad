/*
 * Keeps a singleton list of prop records. AddProps appends without removing duplicates, and
 * DestroySelf leaves the list unchanged.
 */
using System.Collections.Generic;
using Common;
using Tools;

namespace ClientPlat
{
    /// <summary>
    /// 道具管理
    /// </summary>
    public class PropManager : HNSingleton<PropManager>, IDestroy
    {
        private List<NET_HALL_PROP_GET_RESULT> props = new List<NET_HALL_PROP_GET_RESULT>();

        public PropManager()
        { }

        public void AddProps(List<NET_HALL_PROP_GET_RESULT> Props)
        {
            props.AddRange(Props);


        }

        public void DestroySelf()
        {
        }
    }
}
