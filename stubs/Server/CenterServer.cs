// Stand-in for the game's servers: the centre server. It answers (102,0) with the platform
// server's address and the web addresses (ClientPlat.CenterProtocol, read by LoginCenterSever).
using ClientPlat;
using Sockets;

namespace ServerStandIn
{
    public class CenterServer : TcpStandIn
    {
        private readonly Servers.Ports ports;

        public CenterServer(Settings settings, Servers.Ports ports)
            : base(settings, "center")
        {
            this.ports = ports;
        }

        protected override void OnPackage(Connection connection, NetPackage package)
        {
            if (package.MainID == 102 && package.AssID == 0)
            {
                connection.Send(102, 0, 0, Answer());
                return;
            }
            Log("unhandled {0}", package);
        }

        private CenterProtocol Answer()
        {
            string root = string.Format("http://{0}:{1}/", Settings.Host, ports.Http);
            CenterProtocol answer = new CenterProtocol();
            answer.m_strMainserverIPAddr = Field(Settings.Host, 20);
            answer.m_iMainserverPort = ports.Platform;
            answer.m_strWebRootADDR = Field(root, 128);
            answer.m_strHomeADDR = Field(root + "home", 128);
            answer.m_strHelpADDR = Field(root + "help", 128);
            answer.m_strDownLoadSetupADDR = Field(root + "setup", 128);
            answer.m_strDownLoadUpdatepADDR = Field(HttpStandIn.UpdateRoot(Settings.Host, ports.Http), 128);
            answer.m_strRallAddvtisFlashADDR = Field(root + "share", 128);
            answer.m_strRoomRollADDR = Field(Settings.Notice, 200);
            answer.m_strIOSMainserverIPAddr = Field(Settings.Host, 20);
            answer.m_iIOSMainserverPort = (uint)ports.Platform;
            return answer;
        }
    }
}
