/*
 * A minimal state machine: BaseState subclasses are registered in StateMachine under an Enum key.
 * SwitchState calls OnLeaving on the current state before OnEnter on the next. Update calls
 * OnDoing on the current state each frame. OnDestroy calls OnLeaving once more and then drops all
 * states. BaseGame only holds a StateMachine reference for subclasses.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace RFB
{
    public class BaseGame : MonoBehaviour
    {
        protected StateMachine stateMachine;
    }

    public abstract class BaseState
    {
        protected BaseGame subject;
        /// <summary>
        /// 进入该状态时，在切换状态时调用这里。
        /// </summary>
        public abstract void OnEnter();
        /// <summary>
        /// 处于该状态时，在Update中自动调用，应与切换状态无关。
        /// </summary>
        public abstract void OnDoing();
        /// <summary>
        /// 离开该状态，切换至其他状态时，在调用其他OnEnter前调用此方法
        /// </summary>
        public abstract void OnLeaving();

        /// <summary>
        /// Plain storage for the game object a state belongs to.
        /// </summary>
        public BaseGame Subject
        {
            get { return subject; }
            set { subject = value; }
        }
    }

    public class StateMachine : MonoBehaviour
    {
        BaseState currentState = null;

        /// <summary>
        /// Keys are Enum values, and Enum equality also compares the type, so equal numbers from
        /// two enum types are separate keys.
        /// </summary>
        Dictionary<Enum, BaseState> stateDict = new Dictionary<Enum, BaseState>();

        public bool AddState(Enum stateEnum, BaseState state)
        {
            // Both the key and the state instance must be new; one instance cannot be registered
            // under two keys.
            bool exist = CheckStateExistByEnum(stateEnum);
            bool exist2 = CheckStateExistByState(state);
            if (!exist && !exist2)
            {
                stateDict.Add(stateEnum, state);
                return true;
            }
            return false;
        }

        public bool RemoveState(Enum stateEnum)
        {
            // Removing the current state does not clear it, so it still gets OnDoing until the
            // next switch.
            return stateDict.Remove(stateEnum);
        }

        public bool SwitchState(Enum stateEnum)
        {

            BaseState nextState;
            // An unknown key leaves nextState null and returns false. Switching to the current
            // state also returns false without calling OnLeaving or OnEnter.
            stateDict.TryGetValue(stateEnum, out nextState);
            if (nextState != null && nextState != currentState)
            {
                if (currentState != null)
                {
                    currentState.OnLeaving();
                }
                nextState.OnEnter();
                // The new state becomes current only after its OnEnter returns.
                currentState = nextState;
                return true;
            }
            return false;
        }

        private bool CheckStateExistByEnum(Enum stateEnum)
        {
            if (stateDict == null)
            {
                // Recreates the dictionary if OnDestroy has already cleared it.
                stateDict = new Dictionary<Enum, BaseState>();
                return false;
            }
            return stateDict.ContainsKey(stateEnum);
        }

        private bool CheckStateExistByState(BaseState state)
        {
            if (stateDict == null)
            {
                stateDict = new Dictionary<Enum, BaseState>();
                return false;
            }
            return stateDict.ContainsValue(state);
        }

        void Update()
        {
            if (currentState != null)
                currentState.OnDoing();
        }

        void OnDestroy()
        {
            // The active state gets a final OnLeaving when the component is destroyed.
            if (currentState != null)
                currentState.OnLeaving();
            currentState = null;
            stateDict = null;
        }
    }

}
