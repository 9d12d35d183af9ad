/*
 * Abstract base for reward-activity content objects. It gives subclasses shared access to the
 * module content they register handlers with, send through and push events to, plus an open check
 * that defaults to true.
 */
using Common;
using System;

/// <summary>
/// 活动Content
/// </summary>
namespace RewardsInterface
{
    /// <summary>
    /// 抽象基类
    /// </summary>
    public abstract class ActivityContent : IDisposable
    {
        protected static InterfaceManager.ModuleContent ModuleContent
        {
            get
            {
                // Looked up on each access, so static send methods in subclasses can use it
                // without an instance.
                return InterfaceManager.Instance.GetModuleContent(MainModuleOrit.TheModuleID);
            }
        }

        /// <summary>
        /// 有没开启，活动、大转盘等默认为开启
        /// </summary>
        /// <returns>true如果活动被开启</returns>
        public virtual bool IsOpened()
        {
            return true;
        }

        /// <summary>
        /// 释放
        /// </summary>
        public abstract void Dispose();
    }
}
