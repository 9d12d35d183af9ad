// Stand-in for the Unity engine: PersistentCall, a listener kept with a UnityEvent as the inspector
// sets it (a target object and a method name). It is serialized with the event, so Instantiate
// points a copied event's call at the copy of its target.
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    internal class PersistentCall
    {
        public Object m_Target;
        public string m_MethodName;
        // The one argument the inspector sets (Unity's ArgumentCache: bool, int, float, string or an
        // object); null: the method takes the event's own arguments.
        public object m_Argument;

        // The call as a delegate of the event's type; null when the target is gone or has no such method.
        public Delegate Bind(Type delegateType)
        {
            if (m_Target == null)
                return null;
            if (m_Argument != null)
            {
                // The event's arguments are dropped; the method gets the set argument.
                MethodInfo method = m_Target.GetType().GetMethod(m_MethodName, new[] { m_Argument.GetType() });
                if (method == null)
                    return null;
                ParameterExpression[] args = Array.ConvertAll(delegateType.GetMethod("Invoke").GetParameters(), p => Expression.Parameter(p.ParameterType));
                return Expression.Lambda(delegateType, Expression.Call(Expression.Constant(m_Target), method, Expression.Constant(m_Argument, method.GetParameters()[0].ParameterType)), args).Compile();
            }
            return Delegate.CreateDelegate(delegateType, m_Target, m_MethodName, false, false);
        }
    }
}
