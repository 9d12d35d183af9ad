/*
 * Wraps one game name record as INameInfo. The constructor copies the kind id, name id and online
 * count, decodes the sbyte name and turns the version number into a string; the properties only
 * return these copies, so later changes to the record are not seen here.
 */
namespace ShareData
{
    using Tools;

    /// <summary>
    /// 游戏名称 (from a ComNameInfo record of 101/2)
    /// </summary>
    public class NameInfo : INameInfo
    {
        private uint _KindID;
        private uint _NameID;
        private string _GameName;
        private string _Version;
        private uint _OnLineCount;

        public NameInfo(ComNameInfo info)
        {
            _KindID = info.uKindID;
            _NameID = info.uNameID;
            _GameName = HNNetToolKit.Instance.SbyteArrayToString(info.szGameName);
            // The version is kept as text, so a uVer of 3 is stored as "3".
            _Version = info.uVer.ToString();
            // A snapshot of the count taken at construction.
            _OnLineCount = info.m_uOnLineCount;
        }

        public uint KindID
        {
            get { return _KindID; }
        }

        public uint NameID
        {
            get { return _NameID; }
        }

        public string GameName
        {
            get { return _GameName; }
        }

        public string Version
        {
            get { return _Version; }
        }

        public uint OnLineCount
        {
            get { return _OnLineCount; }
        }

        public override string ToString()
        {
            return string.Format("[KindID:{0},NameID:{1},GameName:{2},Version:{3},OnLineCount:{4}]", _KindID, _NameID, _GameName, _Version, _OnLineCount);
        }
    }
}
