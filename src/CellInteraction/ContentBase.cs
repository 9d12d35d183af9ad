/*
 * Base class for content objects that carry a UI type, mode, collider and an optional path. Every
 * constructor calls the overridable AddEventListener, and Dispose calls RemoveEventListener, so
 * subclasses subscribe and unsubscribe through this pair. ShowPage creates a page of the requested
 * type and registers it with GlobalViewManager.
 */
using System;
using DG.Tweening;
using UnityEngine;
using System.Xml.Schema;
using UnityEngine.Events;
using UnityEngine.UI;
using Common;
using Tools;

namespace CellInteraction
{
    public class ContentBase : IDisposable
    {
        public UIType type;
        public UIMode mode;
        public UICollider collider;
        public string uiPath;
               
        public ContentBase(UIType type, UIMode mode, UICollider collider)
        {
            this.type = type;
            this.mode = mode;
            this.collider = collider;
            // A subclass override of AddEventListener runs here, before the subclass's own
            // constructor body, so fields set in that body are not yet assigned.
            AddEventListener();
        }

        public ContentBase(UIType type, UIMode mode, UICollider collider,string uiPath)
        {
            this.type = type;
            this.mode = mode;
            this.collider = collider;
            this.uiPath = uiPath;
            AddEventListener();
        }

        public ContentBase()
        {
            AddEventListener();
        }

        public T ShowPage<T>() where T : UIPageBase
        {
            // Creates an instance of T and registers it with the view manager.
            UIPageBase ac=Activator.CreateInstance<T>();
            // The new instance is returned even when AddPage refuses it because a page of type T
            // is already registered; in that case the manager keeps the earlier page.
            GlobalViewManager.Instance.AddPage<T>((T)ac);
            return (T)ac;
        }



        /// <summary>
        /// GlobalViewManager stores content under this string but looks it up under
        /// typeof(T).ToString(). The two match only while this returns the type's full name, as the
        /// base implementation does.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }

        protected virtual void AddEventListener()
        {
           
        }

        protected virtual void RemoveEventListener()
        {
           
        }

        public void Dispose()
        {
            // Removes what AddEventListener added; subclasses that subscribe in AddEventListener
            // should override both methods.
            RemoveEventListener();

        }
    }
}
