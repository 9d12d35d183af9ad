/*
 * Wraps one game kind record as IKindInfo, copying its id and decoding its sbyte name once in the
 * constructor, so later reads need no conversion.
 */
namespace ShareData
{
    using Tools;

    /// <summary>
    /// 游戏类型 (from a ComKindInfo record of 101/2)
    /// </summary>
    public class KindInfo : IKindInfo
    {
        private uint _KindID;
        private string _KindName;

        public KindInfo(ComKindInfo info)
        {
            _KindID = info.uKindID;
            _KindName = HNNetToolKit.Instance.SbyteArrayToString(info.szKindName);
        }

        public string kindName
        {
            get { return _KindName; }
        }

        public uint KindID
        {
            get { return _KindID; }
        }

        public override string ToString()
        {
            // Kind 3 named Cards formats as [KindID:3,kindName:Cards].
            return string.Format("[KindID:{0},kindName:{1}]", _KindID, _KindName);
        }
    }
}
