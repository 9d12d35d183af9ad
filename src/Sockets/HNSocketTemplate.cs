/*
 * Keeps one TCP connection to a game server and moves framed packets both ways across threads: the
 * caller's thread, and a background thread that connects and then reads. The lock sync guards the
 * handler tables, client, stream and generation, and handlers are looked up under it but invoked
 * outside it. Each connect or close raises generation, and every thread carries the generation it
 * started with. That way a connect result, read loop or send failure from an older connection is
 * discarded instead of touching the newer one.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using Common;
using Tools;

namespace Sockets
{
    /// <summary>
    /// TCP 连接模板. Packets are framed as NetMessageHead describes (20-byte header + payload).
    /// ConnectSever connects on a thread; a receive thread splits the stream into packets and
    /// hands each to the handlers registered for (MainID, AssID) and for MainID alone, and to
    /// the one-shot reply handler given to SendData. Handlers run on the receive thread.
    /// ConnectedSeverState reports each connect result and each loss of the connection.
    /// </summary>
    public class HNSocketTemplate : IDestroy
    {
        /// <summary>
        /// Milliseconds the connect thread waits for ConnectAsync before counting the attempt as
        /// failed.
        /// </summary>
        private const int ConnectTimeout = 5000;

        private readonly object sync = new object();

        /// <summary>
        /// Held only around stream writes, so two threads sending at once, such as a game call and
        /// the heartbeat echo on the receive thread, cannot interleave bytes, and network I/O never
        /// holds sync.
        /// </summary>
        private readonly object sendLock = new object();

        /// <summary>
        /// Handlers keyed by Key(mainID, assID); each value may be a multicast delegate built by
        /// Combine.
        /// </summary>
        private readonly Dictionary<ulong, PrecessPackage> processes = new Dictionary<ulong, PrecessPackage>();

        private readonly Dictionary<uint, PrecessPackage> mainProcesses = new Dictionary<uint, PrecessPackage>();

        /// <summary>
        /// One-shot reply handlers per Key, queued in send order, so two requests with the same ids
        /// get their replies first in, first out.
        /// </summary>
        private readonly Dictionary<ulong, Queue<PrecessPackage>> replies = new Dictionary<ulong, Queue<PrecessPackage>>();

        private readonly List<ulong> heartBeats = new List<ulong>();

        private TcpClient client;

        private NetworkStream stream;

        /// <summary>
        /// Bumped by every connect and close, so a late result of an older connection is dropped.
        /// </summary>
        private int generation;

        private volatile bool connected;

        private volatile bool connecting;

        public HNSocketTemplate(HNSocketType type)
        {
            Type = type;
            // Runs inside the base constructor, before any derived constructor body, with only
            // Type set.
            Init();
        }

        public HNSocketType Type { get; private set; }

        public string SeverAddress { get; private set; }

        public int SeverPort { get; private set; }

        public int Priority { get; set; }

        /// <summary>
        /// 连接校验码 from the (1,3) handshake; sent in bReserve of every packet.
        /// </summary>
        public long CheckCode { get; set; }

        public bool isConnected
        {
            get { return connected; }
        }

        /// <summary>
        /// A connect is pending (setting true holds only while one is).
        /// </summary>
        public bool isConnecting
        {
            get { return connecting; }
            set
            {
                lock (sync)
                {
                    // Setting true takes effect only while a client exists and no connection is
                    // up; setting false always clears the flag.
                    connecting = value && client != null && !connected;
                }
            }
        }

        public bool ConnectState
        {
            get { return connected; }
        }

        /// <summary>
        /// 是否已有服务器地址
        /// </summary>
        public bool Ready
        {
            get { return !string.IsNullOrEmpty(SeverAddress) && SeverPort > 0; }
        }

        protected virtual void Init()
        {
        }

        public void SetSeverAddress(string address, int port)
        {
            SeverAddress = address;
            SeverPort = port;
        }

        /// <summary>
        /// (main, ass) is the heartbeat: a received one is answered with the same ids.
        /// </summary>
        public void RegisterHeatBeat(uint mainID, uint assID)
        {
            lock (sync)
            {
                ulong key = Key(mainID, assID);
                if (!heartBeats.Contains(key))
                {
                    heartBeats.Add(key);
                }
            }
        }

        public void AddProcess(uint mainID, uint assID, PrecessPackage process)
        {
            if (process == null)
            {
                return;
            }
            lock (sync)
            {
                ulong key = Key(mainID, assID);
                PrecessPackage current;
                processes.TryGetValue(key, out current);
                processes[key] = Combine(current, process);
            }
        }

        /// <summary>
        /// Handles every AssID under mainID.
        /// </summary>
        public void AddProcess(uint mainID, PrecessPackage process)
        {
            if (process == null)
            {
                return;
            }
            lock (sync)
            {
                PrecessPackage current;
                mainProcesses.TryGetValue(mainID, out current);
                mainProcesses[mainID] = Combine(current, process);
            }
        }

        public void RemoveProcess(uint mainID, uint assID)
        {
            lock (sync)
            {
                // Drops every handler registered under this pair at once.
                processes.Remove(Key(mainID, assID));
            }
        }

        public void RemoveProcess(uint mainID)
        {
            lock (sync)
            {
                mainProcesses.Remove(mainID);
            }
        }

        public void SendData(uint mainID, uint assID)
        {
            SendData(mainID, assID, null, null);
        }

        public void SendData(uint mainID, uint assID, object structobject)
        {
            SendData(mainID, assID, structobject, null);
        }

        // A request with no body and a reply handler (ClientPlat.BankLogic.RequestOpenBank).
        public void SendData(uint mainID, uint assID, PrecessPackage reply)
        {
            SendData(mainID, assID, null, reply);
        }

        /// <summary>
        /// Sends structobject (a Pack=1 struct or class, or a byte[] payload, or null). reply, if
        /// given, handles the next packet that arrives with the same (mainID, assID), once.
        /// </summary>
        public void SendData(uint mainID, uint assID, object structobject, PrecessPackage reply)
        {
            byte[] payload;
            if (structobject == null)
            {
                payload = null;
            }
            else if (structobject is byte[])
            {
                payload = (byte[])structobject;
            }
            else
            {
                payload = HNNetToolKit.Instance.StructToBytes(structobject);
            }
            // The reply is queued before the packet is written, so an answer the receive thread
            // reads at once still finds its handler.
            if (reply != null)
            {
                lock (sync)
                {
                    ulong key = Key(mainID, assID);
                    Queue<PrecessPackage> queue;
                    if (!replies.TryGetValue(key, out queue))
                    {
                        queue = new Queue<PrecessPackage>();
                        replies.Add(key, queue);
                    }
                    queue.Enqueue(reply);
                }
            }
            // bReserve is 32 bits, so only the low 32 bits of CheckCode go out; until CheckCode is
            // set the field carries 0.
            Send(NetMessageHead.Build(mainID, assID, 0, payload, (uint)CheckCode));
        }

        private void Send(byte[] package)
        {
            NetworkStream current;
            int gen;
            // Stream and generation are read together, so a failure is reported against the
            // connection that was actually written to.
            lock (sync)
            {
                current = stream;
                gen = generation;
            }
            // Packets sent while disconnected or still connecting are dropped with a warning;
            // nothing is queued for later.
            if (current == null || !connected)
            {
                HNLogger.WarningInfo(string.Format("{0} not connected, packet dropped", Type), "HNSocketTemplate", "SendData");
                return;
            }
            try
            {
                lock (sendLock)
                {
                    current.Write(package, 0, package.Length);
                }
            }
            catch (Exception ex)
            {
                HNLogger.Log(string.Format("{0} send failed: {1}", Type, ex.Message), "HNSocketTemplate", "SendData");
                // Lost with the snapshot generation does nothing if the connection was already
                // replaced or closed.
                Lost(gen);
            }
        }

        /// <summary>
        /// 连接服务器 (SeverAddress:SeverPort) on a thread; the result comes to ConnectedSeverState.
        /// </summary>
        public void ConnectSever()
        {
            int gen;
            string address;
            int port;
            lock (sync)
            {
                // A second call while connected, or during a pending connect, is ignored.
                if (connected || (connecting && client != null))
                {
                    return;
                }
                connecting = true;
                // Raising generation here makes any older connect thread still waiting discard its
                // result and close its own client.
                generation++;
                gen = generation;
                address = SeverAddress;
                port = SeverPort;
                client = new TcpClient();
            }
            TcpClient tcp = client;
            Thread thread = new Thread(() => Connect(tcp, address, port, gen));
            thread.IsBackground = true;
            thread.Name = Type + " connect";
            thread.Start();
        }

        private void Connect(TcpClient tcp, string address, int port, int gen)
        {
            bool success = false;
            try
            {
                HNLogger.Log(string.Format("{0} connect {1}:{2}", Type, address, port), "HNSocketTemplate", "ConnectSever");
                // A timeout makes Wait return false; a refused or failed connect surfaces as an
                // exception from Wait and lands in the catch, leaving success false.
                success = tcp.ConnectAsync(address, port).Wait(ConnectTimeout) && tcp.Connected;
            }
            catch (Exception ex)
            {
                HNLogger.Log(string.Format("{0} connect failed: {1}", Type, ex.GetBaseException().Message), "HNSocketTemplate", "ConnectSever");
            }
            lock (sync)
            {
                // Close or a newer ConnectSever ran meanwhile, so this attempt is dropped without
                // a report and the newer owner reports its own state.
                if (gen != generation)
                {
                    tcp.Close();
                    return;
                }
                connecting = false;
                if (success)
                {
                    stream = tcp.GetStream();
                    connected = true;
                }
                else
                {
                    client = null;
                    tcp.Close();
                }
            }
            // Reported outside sync so the override runs game code without holding the lock.
            ConnectedSeverState(success);
            if (success)
            {
                // The connect thread becomes this connection's receive thread and stays in Receive
                // until the connection ends.
                Receive(tcp.GetStream(), gen);
            }
        }

        private void Receive(NetworkStream current, int gen)
        {
            PackageSplitter splitter = new PackageSplitter();
            byte[] buffer = new byte[8192];
            try
            {
                while (true)
                {
                    // Read blocks until data arrives; 0 means the peer closed the connection.
                    int count = current.Read(buffer, 0, buffer.Length);
                    if (count <= 0)
                    {
                        break;
                    }
                    // The splitter keeps partial packets across reads; a bad size throws and ends
                    // the loop through the catch.
                    List<NetPackage> packages = splitter.Feed(buffer, 0, count);
                    for (int i = 0; i < packages.Count; i++)
                    {
                        // Checked per packet so that a Close or reconnect stops dispatch of the
                        // rest of a batch already read.
                        if (gen != generation)
                        {
                            return;
                        }
                        Dispatch(packages[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                // After Close the read fails on the closed client, but generation has moved on, so
                // that expected failure is not logged.
                if (gen == generation)
                {
                    HNLogger.Log(string.Format("{0} receive stopped: {1}", Type, ex.Message), "HNSocketTemplate", "Receive");
                }
            }
            // Reached on a clean peer close or on a read or framing error; reports the loss at
            // most once.
            Lost(gen);
        }

        private void Dispatch(NetPackage package)
        {
            ulong key = Key(package.MainID, package.AssID);
            PrecessPackage reply = null;
            PrecessPackage process;
            PrecessPackage mainProcess;
            bool heartBeat;
            // Lookups happen under sync while handlers run after it is released, so handler code
            // never holds the lock.
            lock (sync)
            {
                heartBeat = heartBeats.Contains(key);
                Queue<PrecessPackage> queue;
                if (replies.TryGetValue(key, out queue) && queue.Count > 0)
                {
                    // Each reply handler is removed as it is taken, so it runs for one packet
                    // only.
                    reply = queue.Dequeue();
                }
                processes.TryGetValue(key, out process);
                mainProcesses.TryGetValue(package.MainID, out mainProcess);
            }
            if (heartBeat)
            {
                // A heartbeat is answered with an empty packet carrying the same ids, and no
                // handler sees it.
                SendData(package.MainID, package.AssID);
                return;
            }
            // Order: the one-shot reply first, then the (MainID, AssID) handlers, then the MainID
            // handlers.
            Invoke(reply, package);
            Invoke(process, package);
            Invoke(mainProcess, package);
        }

        private void Invoke(PrecessPackage process, NetPackage package)
        {
            if (process == null)
            {
                return;
            }
            // Each delegate of a multicast handler runs separately, so one that throws is logged
            // and the rest still run.
            foreach (PrecessPackage one in process.GetInvocationList())
            {
                try
                {
                    one(package);
                }
                catch (Exception ex)
                {
                    HNLogger.ErrorInfo(string.Format("{0} {1}: {2}", Type, package, ex), "HNSocketTemplate", "Dispatch");
                }
            }
        }

        /// <summary>
        /// The connection of generation gen ended by itself: report it once.
        /// </summary>
        private void Lost(int gen)
        {
            lock (sync)
            {
                // A failed send and the receive loop can both reach Lost for one connection; the
                // first raises generation, so the second returns here.
                if (gen != generation || !connected)
                {
                    return;
                }
                generation++;
                Release();
            }
            ConnectedSeverState(false);
        }

        private void Release()
        {
            // Called only with sync held; clears both flags, closes and forgets the client, and
            // drops the stream so Send finds nothing to write to.
            connected = false;
            connecting = false;
            if (client != null)
            {
                client.Close();
                client = null;
            }
            stream = null;
        }

        /// <summary>
        /// 断开连接. A live or pending connection reports ConnectedSeverState(false).
        /// </summary>
        public void Close()
        {
            Close(true);
        }

        /// <summary>
        /// report false: end the connection without ConnectedSeverState(false) (a reconnect
        /// follows at once).
        /// </summary>
        protected void Close(bool report)
        {
            bool wasOpen;
            lock (sync)
            {
                // Captured before Release clears the flags; a pending connect counts as open, and
                // its thread then sees the raised generation and reports nothing, so only this
                // call reports.
                wasOpen = connected || connecting;
                generation++;
                Release();
            }
            if (wasOpen && report)
            {
                ConnectedSeverState(false);
            }
        }

        /// <summary>
        /// 连接结果 (true: connected; false: connect failed or the connection ended)
        /// </summary>
        protected virtual void ConnectedSeverState(bool State)
        {
        }

        /// <summary>
        /// Closes without reporting and drops every handler.
        /// </summary>
        public virtual void DestroySelf()
        {
            lock (sync)
            {
                // Raising generation without a report makes the old connect or receive thread exit
                // without reporting.
                generation++;
                Release();
                processes.Clear();
                mainProcesses.Clear();
                replies.Clear();
                heartBeats.Clear();
            }
        }

        private static ulong Key(uint mainID, uint assID)
        {
            // mainID fills the high 32 bits and assID the low 32; for example (1, 3) gives
            // 4294967299.
            return ((ulong)mainID << 32) | assID;
        }

        private static PrecessPackage Combine(PrecessPackage current, PrecessPackage process)
        {
            if (current != null)
            {
                foreach (Delegate one in current.GetInvocationList())
                {
                    // Delegate equality compares target and method, so adding the same handler
                    // twice still leaves one call.
                    if (one.Equals(process))
                    {
                        return current;
                    }
                }
            }
            return (PrecessPackage)Delegate.Combine(current, process);
        }
    }
}
