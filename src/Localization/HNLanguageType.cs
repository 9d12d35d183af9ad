using UnityEngine;

namespace Localization {
    /// <summary>
    /// Default value of this enum is Simplified, since it is first with value 0.
    /// </summary>
    public enum HNLanguageType
    {
        //简体
        Simplified,

        //繁体
        Traditional,

        //英文
        English,

        //日语
        Japanese,

        //韩语
        Korean,
    }
}
