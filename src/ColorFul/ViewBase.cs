/*
 * Base for UI views. Awake registers the view with the controller under a PageEnum derived from
 * its class name, then lets the subclass bind child components and initialise. OnEnable and
 * OnDisable attach and detach UI callbacks through EventBind and EventRemove.
 */
using UnityEngine;
using System;
using Tools;
using EventHandleModel;

namespace ColorFul
{
    public class ViewBase : MonoBehaviour
    {
        protected virtual void Awake()
        {
            Regist();
            BindGameObject();
            Init();
        }
        protected virtual void Regist()
        {
            Debug.Log (this.GetType().ToString());

			// Takes the part after the first dot of the full type name. For example,
			// ColorFul.BetView gives BetView, which must also be a PageEnum member name.
			string tmp = this.GetType().ToString().Split('.')[1];
			try
			{
				PageEnum tmp2 = (PageEnum)Enum.Parse(typeof(PageEnum), tmp);
				ColorfulGameController.Instance.RegistView(tmp2, this);
			}
			catch (ArgumentException)
			{
				// Enum.Parse throws ArgumentException for a name not in PageEnum, and RegistView
				// throws it for a duplicate page. Both cases end here, with the view left
				// unregistered.
				Debug.Log("脚本 " + tmp + " ==> 注册失败！");
			}
			catch (NullReferenceException)
			{
				Debug.Log("JMGameController can not be found！");
			}
        }
        protected virtual void Init()
        {
        }
        protected virtual void BindGameObject()
        {
        }

        protected T Bind<T>(Transform trans)
        {
            Debug.Log("=>> " + trans.name);
            return trans.GetComponent<T>();
        }

        protected T Bind<T>(MonoBehaviour trans, string path)
        {
            return trans.transform.Find(path).GetComponent<T>();
        }

        protected T Bind<T>(Transform trans, string path)
        {
            return trans.Find(path).GetComponent<T>();
        }

        protected virtual void EventBind()
        {
        }
        protected virtual void EventRemove()
        {
        }

        protected void AddEventListener(Enum EventID, EventHandleModel.EventHandle CallBack)
        {
            if (EventCenter.Instance == null)
            {
                return;
            }
            // If EventCenter.Instance is null, the listener is skipped without any error.
            EventCenter.Instance.AddEventListener(EventID, CallBack, false);
        }
        protected void RemoveEventListener(Enum EventID, EventHandleModel.EventHandle CallBack)
        {
            if (EventCenter.Instance == null)
            {
                return;
            }
            EventCenter.Instance.RemoveEventListener(EventID, CallBack);
        }

        protected virtual void OnEnable()
        {
            EventBind();
        }
        protected virtual void OnDisable()
        {
            EventRemove();
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
