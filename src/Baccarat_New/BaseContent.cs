/*
 * Base for the data components. Awake calls the overridable AddView so that each subclass attaches
 * its matching view. CopyData keeps the last payload and game state it was given.
 */
namespace Baccarat_New
{
    /// <summary>
    /// 数据层基类: 挂上后添加自己的界面, 保存最近一次收到的数据
    /// </summary>
    public class BaseContent : RichBehaver
    {
        protected object _data;
        protected GameState _state;

        void Awake()
        {
            AddView();
        }

        protected virtual void AddView()
        {
        }

        protected virtual void CopyData(object obj, GameState state, bool IsNamal = true)
        {
            _data = obj;
            _state = state;
        }
    }
}
