/*
 * Base class for the hall platform socket. During Init it registers a heartbeat and a handler for
 * the connect-success reply. When that reply arrives, it derives CheckCode from the server value
 * and the configured secret key, sets LoginState, and calls the overridable LoginSeverState hook.
 */
using Common;
using Tools;

namespace ClientPlat {
    /// <summary>
    /// 大厅平台连接模
    /// </summary>
    public class PlatSocketTemplate : Sockets.HNSocketTemplate {
        /// <summary>
        /// Set to true by CheckLogin on a valid connect-success reply; nothing in this class sets
        /// it back to false.
        /// </summary>
        public bool LoginState;

        public PlatSocketTemplate(HNSocketType name) : base(name) { }

        /// <summary>
        /// 重写初始化
        /// </summary>
        protected override void Init()
        {
            // The base Init runs first, then the heartbeat on main/assistant 1/1 and the connect
            // reply handler on 1/3.
            base.Init();
            //添加应答
            RegisterHeatBeat(1, 1);
            //添加连接响应
            AddProcess(1, 3, CheckLogin);
        }
        /// <summary>
        /// 登录大厅服务器的状态
        /// </summary>
        /// <param name="State"></param>
        protected virtual void LoginSeverState(bool State) { }

        /// <summary>
        /// Logs the connection details, then delegates to LoginSeverState, which subclasses
        /// override to act on the result.
        /// </summary>
        protected void LoginSeverFinishedBroadcast(bool state)
        {
            var message =
                string.Format(
                    "name:{0},SeverAddress:{1},SeverPort:{2},connect state:{3}",
                    Type, SeverAddress, SeverPort, state);
            HNLogger.Log(message, "PlatSocketTemplate", "LoginSeverFinishedBroadcast");
            LoginSeverState(state);
            //平台服务器是否已经连接成功交由子类实现，
        }

        /// <summary>
        /// 连接平台服务器反馈
        /// Mdm  =   1:Asss=3
        /// </summary>
        private void CheckLogin(IProtocol package)
        {
            var mainid = package.MainID;
            var assmainid = package.AssID;

            // Re-checks that the package is the 1/3 connect reply before parsing it.
            if (mainid == 1 && assmainid == 3)
            {
                var bytes = package.GetData();
                var size = bytes.Length;
                var data = new MSG_S_ConnectSuccess();
                if (!HNNetToolKit.Instance.AssertSize(size, data.GetType()))
                {
                    return;
                }
                data =
                    (MSG_S_ConnectSuccess) HNNetToolKit.Instance.BytesToStruct(bytes, data.GetType());
                var checkCode = data.i64CheckCode;
                // Subtracts the configured SecretKey, then divides by 23. For example,
                // i64CheckCode 330 with SecretKey 100 gives (330 - 100) / 23 = 10.
                CheckCode = (checkCode - HNSingleton<PlatFormConfig>.Instance.SecretKey)/23;
                var message = string.Format("i64CheckCode:{0},CheckCode:{1}", data.i64CheckCode, CheckCode);
                HNLogger.Log(message, "PlatSocketTemplate", "CheckLogin");
                LoginState = true;
                LoginSeverFinishedBroadcast(LoginState);
            }
        }

        /// <summary>
        /// Skips raising the event when the EventCenter instance is null.
        /// </summary>
        protected void PushEvent(EventHandleModel.IEvent evt) {
            if ((EventHandleModel.EventCenter.Instance!=null)) {
                EventHandleModel.EventCenter.Instance.TriggerEvent(evt);
            }
        }
    }
}
