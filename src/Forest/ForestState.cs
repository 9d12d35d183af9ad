/*
 * A generic state machine. StateMachine holds an owner and one State, and each Update runs that
 * state's Execute with the owner. ChangeState calls Exit on the old state and then Enter on the
 * new one. SetCurrentState swaps states with neither call, and DuraTime is only stored here.
 */
namespace Forest
{
    /// <summary>
    /// 状态机的一个状态: DuraTime 为本状态剩余时间
    /// </summary>
    public abstract class State<T>
    {
        public float DuraTime;

        public void SetDuraTime(float time)
        {
            DuraTime = time;
        }

        public abstract void Enter(T entity_Type);
        public abstract void Execute(T entity_Type);
        public abstract void Exit(T entity_Type);
    }

    /// <summary>
    /// 状态机: 每帧执行当前状态
    /// </summary>
    public class StateMachine<T>
    {
        private T m_pOwner;
        private State<T> m_pCurrentState;

        public StateMachine(T owner)
        {
            m_pOwner = owner;
        }

        public void Update()
        {
            // Before any state is set, Update does nothing.
            if (m_pCurrentState != null)
            {
                m_pCurrentState.Execute(m_pOwner);
            }
        }

        /// <summary>
        /// 退出当前状态, 进入新状态
        /// </summary>
        public void ChangeState(State<T> newState)
        {
            // A null state is ignored, and the current state keeps running.
            if (newState == null)
            {
                return;
            }
            if (m_pCurrentState != null)
            {
                m_pCurrentState.Exit(m_pOwner);
            }
            m_pCurrentState = newState;
            m_pCurrentState.Enter(m_pOwner);
        }

        /// <summary>
        /// 直接设置当前状态, 不调用 Exit/Enter
        /// </summary>
        public void SetCurrentState(State<T> newState)
        {
            m_pCurrentState = newState;
        }
    }
}
