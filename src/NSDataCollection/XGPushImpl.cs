/*
 * Contract for passing user info, a tag and nickname changes to a push service.
 */
using UnityEngine;

namespace NSDataCollection
{
    /// <summary>
    /// 信鸽推送接口
    /// </summary>
    public interface XGPushImpl
    {
        void SetUserInfo(UserInterface.UserInfo info);

        void SetUserTag(string tag);

        void OnUpdateNickName(string nickname);
    }
}
