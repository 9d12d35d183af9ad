/*
 * Reacts to connect and disconnect events for the platform and room sockets, then decides whether
 * to log in again, reconnect or send the user back. OnNetworkChanged routes each
 * NetworkStatusChanged by socket type and state. A platform success re-sends the stored login or a
 * fast registration and queues a 30-second check, which OnPlatformLoginResult silences through
 * isHallLoginAnswered. A platform failure goes through ReConnectPlatform, which checks busy and
 * in-room states, readiness and reachability before connecting and queuing its own 30-second
 * check. ReConnectRoom follows the same pattern for the room socket, and every delayed action is
 * queued under HNHallEventID.Hall_Connect_Event.
 */
using UnityEngine;
using EventHandleModel;

using Common;
using ClientPlat;
using Tools;
using HallUI;
using HallEvent;

namespace NetWorkHelper
{
    //网络自动恢复类负责客户端与服务器断开连接后的连接恢复   
    //自动处理各个情况下的连接失败采取相应的操作使用户可以不必担心网络状态的变化 
    public class NetworkRecovery
    {
        private static DelayProcesser.ProcessBlock AfterLoginResultBlock;
        private static DelayProcesser.ProcessBlock AfterLoginBlock;
        private static DelayProcesser.ProcessBlock AfterRegisterBlock;
        /// <summary>
        /// OnPlatformConnectSuccess clears this flag before sending a login and
        /// OnPlatformLoginResult sets it; the 30-second callback reads it to tell whether an answer
        /// arrived.
        /// </summary>
        private bool isHallLoginAnswered;

        public bool Init()
        {
            return true;
        }

        //销毁处理  
        public void Destroy()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
            }
        }

        //登录结果显示之后调用登录逻辑
        public void OnPlatformLoginResult(IEvent evt)
        {
            // The cast result is used without a null check, so this handler must receive an
            // HNLoginHallNoticeEvent.
            HNLoginHallNoticeEvent resultEvent = evt as HNLoginHallNoticeEvent;
            // Set first so the pending timeout stays silent after both a successful and a failed
            // answer.
            isHallLoginAnswered = true;

            TextTipView.Instance.Hide();

            // On success nothing else happens here. On failure the code tip is shown with
            // SwitchAccount passed as the message box callback.
            if (resultEvent.IsSuccess)
            {
            }

            else
            {
                MessageBox.Show(resultEvent.CodeTip, UIQuitGameControl.Instance.SwitchAccount);
            }
        }

        //注册结果显示之后调用注册逻辑
        private void HandlerRegisterResultEvent(IEvent evt)
        {
            // As with the login handler, the cast is not checked, so the event must be an
            // HNRegisterHallNoticeEvent.
            HNRegisterHallNoticeEvent registerEvent = evt as HNRegisterHallNoticeEvent;
            bool isRegisterSuccess = registerEvent.IsSuccess;
            string register_tip = registerEvent.tip;

            TextTipView.Instance.Hide();

            if (isRegisterSuccess)
            {
                // After a successful registration the new account logs in at once, except while
                // the run state is InLogin; in that state this handler only hides the tip.
                if (UIQuitGameControl.RunState != GameRunState.InLogin)
                {
                    PlatFormSocket.Instance.Login(registerEvent.UserName, registerEvent.PassWord);
                }
            }

            //注册失败时例如用户名已存在的时候
            else if (register_tip != null)
            {
                MessageBox.Show(register_tip, UIQuitGameControl.Instance.SwitchAccount);
            }
        }

        //网络状态改变
        public void OnNetworkChanged(IEvent e)
        {
            NetworkStatusChanged evt = e as NetworkStatusChanged;
                     
                 
            // Events of any other type cast to null and are ignored, as are socket types other
            // than PlatformSocket and RoomSocket.
            if (evt != null)
            {
                if (evt.Type == HNSocketType.PlatformSocket)
                {
                    if (evt.ConnectState == true)
                    {
                        this.OnPlatformConnectSuccess();
                    }
                    else
                    {
                        this.OnPlatformConnectFailed();
                    }
                }
                else if (evt.Type == HNSocketType.RoomSocket)
                {
                    if (evt.ConnectState == true)
                    {
                        this.OnRoomConnectSuccess();
                    }
                    else
                    {
                        this.OnRoomConnectFailed();
                    }
                }
            }
        }

        //大厅连接成功
        public void OnPlatformConnectSuccess()
        {
            // If the socket reports not connected when this runs, the method falls back to
            // ReConnectPlatform and broadcasts nothing.
            if (PlatFormSocket.Instance.isConnected)
            {
				// A login is re-sent only when user details from an earlier session exist; without
				// them the method just broadcasts the connected status.
				if(GameController.Instance.UserContent.Detail != null)
				{
                    TextTipView.Instance.ShowTip("正在登陆大厅服务器" , 10f);
                    // Cleared before the request so the timeout below judges this attempt and not
                    // an earlier answer.
                    isHallLoginAnswered = false;

                    // 设置连接超时 如果超时 则弹出提示之后返回登陆界面
                    DelayProcesser.DelayDo(()=>
                    {
                        // The timeout message fires only if the hall login has not been answered
                        // after 30 seconds.
                        if (!isHallLoginAnswered)
                        {
                            MessageBox.Show("登陆大厅服务器超时,点击确定返回登陆界面" , UIQuitGameControl.Instance.SwitchAccount);
                        }
                    } , 30f , HNHallEventID.Hall_Connect_Event);

                    // Fast-register sessions call AccountRegister with null and zero arguments
                    // instead of logging in with stored credentials.
                    if (PlatFormSocket.Instance.isfastRegister)
                    {
                        PlatFormSocket.Instance.AccountRegister(null, null, 0, null, 0, null, null, null);
                    }
                    else
                    {
                        string account = GameController.Instance.UserContent.Detail.Account;
                        string pass = GameController.Instance.UserContent.Detail.MD5Pass;  
                        //根据之前的用户名与加密后的字符串进行登录
				
                        PlatFormSocket.Instance.Login(account, pass);
                    }
				}

                // The connected status is broadcast whether or not a login was sent.
                NetworkPlatformConnectStatus e = new NetworkPlatformConnectStatus();
                e._Connected = true;
                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
            }
            else
            {
                this.ReConnectPlatform();
            }
           
        }

        //大厅连接失败
        public void OnPlatformConnectFailed()
        {
            // The connecting tip appears only when ReConnectPlatform returned true, meaning it
            // actually started a connection.
            bool need = ReConnectPlatform();

			if (need)
            {
				TextTipView.Instance.ShowTip("正在连接大厅..", 10f);
            }
        }

        //重连之前总是检测网络状态
        public bool ReConnectPlatform()
        {
            // Any of these states stops an automatic reconnect and returns false without queuing
            // anything.
            if (
                  PlatFormSocket.Instance.isConnecting          //这个状态是大厅连接过程中手动置位
               || UIQuitGameControl.Instance.isInGame           //游戏中不自动重连
               || UIQuitGameControl.Instance.IsInRoom           //房间中不自动重连
               || UIQuitGameControl.Instance.SwitchState
               )
            {
                return false;
            }
            
            // An already connected socket falls through to return false. A socket that is not
            // Ready only logs and also returns false, with no retry scheduled here.
            if (!PlatFormSocket.Instance.ConnectState)
            {
                if (PlatFormSocket.Instance.Ready)
                {
                    //网络可用则重新连接
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        PlatFormSocket.Instance.ConnectSever();
                        // isConnecting is set right after ConnectSever so the guard above rejects
                        // overlapping attempts.
                        PlatFormSocket.Instance.isConnecting = true;

                        // After 30 seconds, if the socket is still not connected, all processes
                        // stop. isInGame is read again at that moment to choose between returning
                        // to the hall and switching account.
                        DelayProcesser.DelayDo(()=>
                        {
                            if ( !PlatFormSocket.Instance.isConnected )
                            {
                                 UIQuitGameControl.Instance.StopAllPorcess();
                             
                                if (UIQuitGameControl.Instance.isInGame)
                                {
                                    PopMessageView.Instance.ShowPopMessage("重连游戏失败,将自动返回大厅界面");
                                    UIQuitGameControl.Instance.gameReturnHall();
                                }
                                else
                                {
                                    PopMessageView.Instance.ShowPopMessage("重连大厅失败,将自动返回登录界面");
                                    UIQuitGameControl.Instance.SwitchAccount();
                                }
                            }
                        }, 30f, HNHallEventID.Hall_Connect_Event);

                        return true;
                    }
                    else
                    {
                        // 没有网络
                        DelayProcesser.DelayDo(() =>
                        {
                            MessageBox.Show("当前网络不可用,请开启网络连接再试", OnPlatformConnectFailed);
                        }, 1f, HNHallEventID.Hall_Connect_Event);

                        return false;
                    }
                }
                else
                {
                    Debug.Log("Wait 4 ready");
                }
            }

            // Reached when already connected or not Ready; false means no connection attempt was
            // started.
            return false;
        }

        //游戏网络连接成功
        public void OnRoomConnectSuccess()
        {
        }

        //游戏网络连接失败
        public void OnRoomConnectFailed()
        {
        }


        //重连之前总是检测网络状态
        public bool ReConnectRoom()
        {
            // Starts a room reconnect only when the socket is neither connecting nor connected;
            // otherwise it returns false at once.
            if (!RoomSocket.Instance.isConnecting && !RoomSocket.Instance.isConnected)
            {
                //网络不可用就不再重连
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    RoomSocket.Instance.ReConnect();

                    // Unlike the platform check, this one also requires isConnecting to still be
                    // true, so if that flag has been cleared by then, it does nothing even when
                    // the socket is not connected.
                    DelayProcesser.DelayDo(()=>
                    {
                        if ( RoomSocket.Instance.isConnecting && !RoomSocket.Instance.isConnected )
                        {
                            UIQuitGameControl.Instance.StopAllPorcess(); 

                             if (UIQuitGameControl.Instance.isInGame)
                            {
                                PopMessageView.Instance.ShowPopMessage("房间连接超时,将自动返回大厅界面");
                                UIQuitGameControl.Instance.gameReturnHall();
                            }
                            else
                            {
                                PopMessageView.Instance.ShowPopMessage("房间连接异常,将自动返回登陆界面");
                                UIQuitGameControl.Instance.SwitchAccount();
                            }
                        }
                    }, 30f, HNHallEventID.Hall_Connect_Event);

                    return true;
                }
                else
                {
                    // 没有网络
                    DelayProcesser.DelayDo(()=>
                    {
                        // The callback is OnRoomConnectFailed, whose body is empty, so confirming
                        // this box does not start another attempt.
                        MessageBox.Show("当前网络不可用,请开启网络连接再试" , OnRoomConnectFailed);
                    } ,1f , HNHallEventID.Hall_Connect_Event);

                    return false;
                }
            }

            return false;
        }
    }
}
