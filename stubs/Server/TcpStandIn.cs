// Stand-in for the game's servers: the TCP side shared by the centre, platform and room servers.
// Packets are framed with the client's own code (Sockets.NetMessageHead, Sockets.PackageSplitter)
// and bodies marshalled with Tools.HNNetToolKit, so both ends always agree.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ClientPlat;
using Sockets;
using Tools;

namespace ServerStandIn
{
    /// <summary>
    /// One client connection. Handlers run on the connection's receive thread.
    /// </summary>
    public class Connection
    {
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly object sendLock = new object();

        public Connection(TcpClient client, int id)
        {
            this.client = client;
            stream = client.GetStream();
            Id = id;
        }

        public int Id { get; private set; }

        /// <summary>The check code given in (1,3); the client puts it in bReserve of every packet.</summary>
        public uint CheckCode { get; set; }

        /// <summary>The account logged in on this connection (null before login).</summary>
        public Account User { get; set; }

        public bool Open { get; private set; } = true;

        public void Send(uint mainID, uint assID, uint handleCode)
        {
            Send(mainID, assID, handleCode, null);
        }

        /// <summary>
        /// Sends body (a Pack=1 struct or class, a byte[] payload, or null).
        /// </summary>
        public void Send(uint mainID, uint assID, uint handleCode, object body)
        {
            byte[] payload = null;
            if (body is byte[])
            {
                payload = (byte[])body;
            }
            else if (body != null)
            {
                payload = HNNetToolKit.Instance.StructToBytes(body);
            }
            byte[] package = NetMessageHead.Build(mainID, assID, handleCode, payload);
            try
            {
                lock (sendLock)
                {
                    stream.Write(package, 0, package.Length);
                }
            }
            catch (Exception)
            {
                Close();
            }
        }

        internal int Read(byte[] buffer)
        {
            return stream.Read(buffer, 0, buffer.Length);
        }

        public void Close()
        {
            Open = false;
            client.Close();
        }
    }

    /// <summary>
    /// A TCP server on loopback: greets every connection with (1,3) MSG_S_ConnectSuccess, sends the
    /// heartbeat (1,1) that the client answers, and hands every other packet to OnPackage.
    /// </summary>
    public abstract class TcpStandIn
    {
        private readonly List<Connection> connections = new List<Connection>();
        private readonly Random random = new Random();
        private TcpListener listener;
        private Timer heartbeat;
        private int lastId;

        protected TcpStandIn(Settings settings, string name)
        {
            Settings = settings;
            Name = name;
        }

        public Settings Settings { get; private set; }

        public string Name { get; private set; }

        public int Port { get; private set; }

        public int Start(int port)
        {
            IPAddress address = IPAddress.Parse(Settings.Host);
            if (!IPAddress.IsLoopback(address))
            {
                throw new ArgumentException("the stand-in listens on loopback only, not " + Settings.Host);
            }
            listener = new TcpListener(address, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Name = Name + " accept";
            thread.Start();
            int period = Math.Max(1, Settings.HeartbeatSeconds) * 1000;
            heartbeat = new Timer(SendHeartbeat, null, period, period);
            Log("listening on {0}:{1}", Settings.Host, Port);
            return Port;
        }

        public void Stop()
        {
            if (heartbeat != null)
            {
                heartbeat.Dispose();
            }
            if (listener != null)
            {
                listener.Stop();
            }
            foreach (Connection connection in Connections())
            {
                connection.Close();
            }
        }

        public List<Connection> Connections()
        {
            lock (connections)
            {
                return new List<Connection>(connections);
            }
        }

        protected void Log(string format, params object[] args)
        {
            Console.WriteLine("[" + Name + "] " + string.Format(format, args));
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                client.NoDelay = true;
                Connection connection = new Connection(client, Interlocked.Increment(ref lastId));
                Thread thread = new Thread(() => Serve(connection));
                thread.IsBackground = true;
                thread.Name = Name + " " + connection.Id;
                thread.Start();
            }
        }

        private void Serve(Connection connection)
        {
            lock (connections)
            {
                connections.Add(connection);
            }
            lock (random)
            {
                connection.CheckCode = (uint)random.Next(1, int.MaxValue);
            }
            MSG_S_ConnectSuccess hello = new MSG_S_ConnectSuccess();
            hello.i64CheckCode = (long)connection.CheckCode * 23 + Settings.SecretKey;
            connection.Send(1, 3, 0, hello);
            OnConnected(connection);

            PackageSplitter splitter = new PackageSplitter();
            byte[] buffer = new byte[8192];
            try
            {
                while (connection.Open)
                {
                    int count = connection.Read(buffer);
                    if (count <= 0)
                    {
                        break;
                    }
                    foreach (NetPackage package in splitter.Feed(buffer, 0, count))
                    {
                        Receive(connection, package);
                    }
                }
            }
            catch (Exception ex)
            {
                if (connection.Open)
                {
                    Log("connection {0} ended: {1}", connection.Id, ex.Message);
                }
            }
            connection.Close();
            lock (connections)
            {
                connections.Remove(connection);
            }
            OnClosed(connection);
        }

        private void Receive(Connection connection, NetPackage package)
        {
            NetMessageHead head;
            NetMessageHead.TryRead(package.Getpackage(), 0, package.Getpackage().Length, out head);
            if (head.bReserve != connection.CheckCode)
            {
                Log("connection {0}: {1} with a wrong check code {2}, dropped", connection.Id, package, head.bReserve);
                return;
            }
            if (package.MainID == 1 && package.AssID == 1)
            {
                // the client's answer to our heartbeat
                return;
            }
            try
            {
                OnPackage(connection, package);
            }
            catch (Exception ex)
            {
                Log("connection {0}: {1} failed: {2}", connection.Id, package, ex);
            }
        }

        private void SendHeartbeat(object state)
        {
            foreach (Connection connection in Connections())
            {
                connection.Send(1, 1, 0);
            }
        }

        protected virtual void OnConnected(Connection connection)
        {
        }

        protected virtual void OnClosed(Connection connection)
        {
        }

        protected abstract void OnPackage(Connection connection, NetPackage package);

        /// <summary>Reads the request body as T (missing trailing bytes read as 0).</summary>
        protected static T Read<T>(NetPackage package)
        {
            return (T)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(T));
        }

        protected static string Text(sbyte[] data)
        {
            return HNNetToolKit.Instance.SbyteArrayToString(data);
        }

        /// <summary>A string as a fixed GB2312 field of the given size (ends with 0).</summary>
        internal static sbyte[] Field(string text, int size)
        {
            sbyte[] field = new sbyte[size];
            sbyte[] bytes = HNNetToolKit.Instance.StringToSbyteArray(text);
            Array.Copy(bytes, field, Math.Min(size - 1, bytes.Length));
            return field;
        }
    }
}
