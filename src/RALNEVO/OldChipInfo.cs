using System.Collections.Generic;
namespace RALNEVO
{
    /// <summary>
    /// 刷新筹码保存数组
    /// </summary>
    public struct OldChipInfo
    {
        /// <summary>
        /// 数组变量
        /// </summary>
        public int index;

        /// <summary>
        /// A reference type inside a struct: copies of the struct share the same list.
        /// </summary>
        public List<int> chipCount;

        /// <summary>
        ///玩家每个区域下的钱数
        /// </summary>
        public long[] chipNum;
    }
   

}
