using UnityEngine;

namespace Forest
{
    /// <summary>
    /// 
    /// 加载状态
    /// </summary>
    public class State_Empty : State<SystemControl>
    {

        static State_Empty Instance;

        public static State_Empty GetInstance()
        {
            if (Instance == null)
            {
                Instance = new State_Empty();
            }
            return Instance;
        }
        public override void Enter(SystemControl entity_Type)
        {

        }
        public override void Execute(SystemControl entity_Type)
        {
            // The countdown is not checked; the change happens on the same frame.
            DuraTime -= Time.deltaTime;
            entity_Type.ChangeState(next);
        }
        public override void Exit(SystemControl entity_Type)
        {
            DuraTime = 0f;
        }

        public State<SystemControl> next;
    }

}
