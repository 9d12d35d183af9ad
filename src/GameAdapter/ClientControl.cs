/*
 * Starts the platform socket connection when the component awakes and listens for hall connection
 * and login events. A successful connect on the platform socket requests the feature
 * configuration. A successful login on it runs Callback and then destroys this object. Destruction
 * clears the callback, requests service info and removes the three listeners.
 */
using UnityEngine;
using Tools;
using HallEvent;
using Common;
using EventHandleModel;
using NetWorkHelper;
using ClientPlat;

namespace GameAdapter
{
    public class ClientControl : MonoBehaviour
    {
        /// <summary>
        /// Invoked with no arguments after a successful platform login, just before the object is
        /// destroyed; OnDestroy sets it back to null.
        /// </summary>
        public CallBack Callback;

        void Awake()
        {
            StartConnect();
            HNSingleton<FeatureConfig>.Instance.ToString();
            AddListen();
        }

        void StartConnect()
        {
            ConnectPlatformSelf();
        }
        /// <summary>
        /// Does nothing if already connected; if the socket is not Ready it connects through the
        /// center server, otherwise it connects to the server directly.
        /// </summary>
        void ConnectPlatformSelf()
        {
            if (PlatFormSocket.Instance.isConnected)
            {
                return;
            }
            if (!PlatFormSocket.Instance.Ready)
            {
                PlatFormSocket.Instance.StartConnectCenterSever();
            }
            else
            {
                PlatFormSocket.Instance.ConnectSever();
            }
        }


        /// <summary>
        /// Each handler registered here must be passed again to RemoveListen to unregister it.
        /// </summary>
        void AddListen()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.NetworkPlatfromConnectStatus, HandlerPaltConnectStatus, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_Connect_Event, HandlerPlatConnectEvent, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_LoginSever_Event, HandlerPlatLoginSeverEvent, false);
        }

        void RemoveListen()
        {
            // Skips removal when the event center instance is null.
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.NetworkPlatfromConnectStatus, HandlerPaltConnectStatus);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_Connect_Event, HandlerPlatConnectEvent);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_LoginSever_Event, HandlerPlatLoginSeverEvent);
            }
        }

        /// <summary>
        /// Only a connected status is forwarded; a disconnected status or an event of another type
        /// is ignored.
        /// </summary>
        void HandlerPaltConnectStatus(IEvent evt)
        {
            NetworkPlatformConnectStatus ns = evt as NetworkPlatformConnectStatus;
            if (ns != null && ns._Connected)
            {
                ConnectStateCallBack(ns._Connected);
            }
        }

        void HandlerPlatConnectEvent(IEvent evt)
        {
            HNHallConnectEvent connectEvent = evt as HNHallConnectEvent;
            // Events for other socket types are ignored; both states are forwarded, but only true
            // has an effect.
            if (connectEvent.Type == HNSocketType.HNPlatSocket)
            {
                ConnectStateCallBack(connectEvent.ConnectState);
                return;
            }
        }

        void HandlerPlatLoginSeverEvent(IEvent evt)
        {
            HNHallLoginSeverEvent loginEvent = evt as HNHallLoginSeverEvent;
            if (loginEvent.Type == HNSocketType.HNPlatSocket)
            {
                LoginStateCallBack(loginEvent.LoginState);
                return;
            }
        }

        void ConnectStateCallBack(bool state)
        {
            if (state)
            {
                HNSingleton<FeatureConfig>.Instance.RequestFeatureConfig();
            }
        }
        void LoginStateCallBack(bool State)
        {
            if (State)
            {
                OnComplete();
            }
        }


        /// <summary>
        /// The callback fires before the destroy call, and destroying the object leads to
        /// OnDestroy.
        /// </summary>
        void OnComplete()
        {
            if (Callback != null)
            {
                Callback();
            }

            UnityEngine.Object.DestroyObject(gameObject);
        }

        /// <summary>
        /// Runs whether or not login completed, so service info is requested either way.
        /// </summary>
        public void OnDestroy()
        {
            this.Callback = null;
            HNSingleton<FeatureConfig>.Instance.RequestServiceInfo();
            this.RemoveListen();
        }
    }
}
