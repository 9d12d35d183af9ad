using UnityEngine;

namespace HundredBeef
{
    /// <summary>
    /// 描述：消息的提示数据设置
    /// 创建时间：8/18/2015 11:07:10 AM
    /// </summary>
    public class NoteUIMgr : Singleton<NoteUIMgr>
    {
    
      
    }
}
