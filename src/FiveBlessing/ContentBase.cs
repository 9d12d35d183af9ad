/*
 * Provides a base for non-visual game parts that hook into the shared EventCenter. Construction
 * runs Init, which calls the AddEventListenerFuc hook, and Dispose calls the matching
 * RemoveEventListenerFuc hook, so subclasses register in one hook and unregister in the other.
 * Regist, which the base never calls itself, maps the class name to a ContentEnum member and hands
 * the instance to the game controller.
 */
using System;
using EventHandleModel;
using Tools;
using UnityEngine;

namespace FiveBlessing
{
    public class ContentBase
    {
        public ViewProperty _userInfo;

        /// <summary>
        /// Init is virtual and runs from the base constructor, so an override executes before the
        /// subclass constructor body has set its own fields.
        /// </summary>
        public ContentBase()
        {
            Init();
        }

        protected virtual void Init()
        {
            AddEventListenerFuc();
        }
        /// <summary>
        /// 注册该Content
        /// </summary>
        protected virtual void Regist()
        {
            // For a type named FiveBlessing.UserContent this takes "UserContent", which must
            // exactly match a ContentEnum member name.
            string name = this.GetType().ToString().Split('.')[1];
            ContentEnum enm = (ContentEnum)Enum.Parse(typeof(ContentEnum), name);
            try
            {
                FiveBlessingGameController.Instance.RegistContent(enm, this);
            }
            catch (Exception)
            {
                Debug.Log("Can Not Find JMGameController!");
            }
        }

        protected virtual void AddEventListenerFuc()
        {

        }

        protected virtual void RemoveEventListenerFuc()
        {

        }

        protected void AddEventListener(Enum EventID, EventHandle CallBack)
        {
            // When no EventCenter instance exists, the call does nothing.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
                return;
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(EventID, CallBack);
        }

        protected void RemoveEventListener(Enum EventID, EventHandle CallBack)
        {
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
                return;
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(EventID, CallBack);
        }

        public virtual void Dispose()
        {
            RemoveEventListenerFuc();
        }
    }





}
