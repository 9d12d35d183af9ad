using System;
using System.Collections.Generic;

/// <summary>
/// 活动与公告数据
/// </summary>
public class ActivityProtocol
{
    public class ActivityData
    {
        public uint Id;
        public string Title = string.Empty;
        public bool New;
        public bool Hot;
    }

    /// <summary>
    /// One notice of the web notice list, e.g. {"id":1,"title":"...","content":"..."}.
    /// </summary>
    public class NoticeData
    {
        public uint Id;
        public string Title = string.Empty;
        public string Content = string.Empty;

        /// <summary>
        /// Keys missing from the record leave their fields unchanged.
        /// </summary>
        public void SetData(Dictionary<string, object> dict)
        {
            if (dict == null)
            {
                return;
            }
            object value;
            if (dict.TryGetValue("id", out value) && value != null)
            {
                Id = Convert.ToUInt32(value);
            }
            if (dict.TryGetValue("title", out value) && value != null)
            {
                Title = value.ToString();
            }
            if (dict.TryGetValue("content", out value) && value != null)
            {
                Content = value.ToString();
            }
        }
    }
}
