// The game-server stand-in (not the real game server): a TCP server on 127.0.0.1 that answers the client's
// requests in the frames of src/RenvoRa. Client to server (NetMessage.PackWithLength): 4-byte length, counting
// the msg code and the body, then the 4-byte msg code and the protobuf body. Server to client (what
// ReceiveThread reads): 2-byte length, counting transaction id, msg code and body, then the 8-byte transaction
// id, the 4-byte msg code and the body. All numbers big-endian (RenvoRa.NetUtils).
// Each request code has one handler in the dispatch table; the areas register theirs (Account.cs, Store.cs,
// Crates.cs, Social.cs, Match.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Google.ProtocolBuffers;
using Sniper.ProtoBuf;

namespace GameServer
{
    /// <summary>Handles one request: the session it came on and the request's protobuf body.</summary>
    public delegate void Handler(Session session, byte[] body);

    public sealed class Server
    {
        private readonly Dictionary<int, Handler> handlers = new Dictionary<int, Handler>();
        private readonly List<Session> sessions = new List<Session>();
        private TcpListener listener;
        private Thread acceptThread;
        private volatile bool running;
        private Tables tables;

        /// <summary>Guards the records and every handler: requests are handled one at a time.</summary>
        internal readonly object Sync = new object();

        public Server(int port = 0)
        {
            Port = port;
            Account.Register(this);
            Store.Register(this);
            Crates.Register(this);
            Social.Register(this);
            Match.Register(this);
        }

        #region settings
        /// <summary>The port asked for (0: any free one); after Start, the bound port.</summary>
        public int Port { get; private set; }

        /// <summary>A newer client version to report in the version check (null: the client's own version is current).</summary>
        public string NewClientVersion { get; set; }

        /// <summary>Whether the newer version must be installed (forced) or may be skipped (optional).</summary>
        public bool ForceUpdate { get; set; }

        /// <summary>Folder of the game's config tables (the CSVs the client ships); default the program's Data/Config.</summary>
        public string ConfigFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data", "Config");

        /// <summary>File the account records are kept in between runs (null: kept in memory only).</summary>
        public string DataFile { get; set; }

        /// <summary>How often the daily special offers and store crates are drawn anew.</summary>
        public TimeSpan SpecialOfferPeriod { get; set; } = TimeSpan.FromDays(1);

        /// <summary>How often a free supply crate comes (two are held at most).</summary>
        public TimeSpan FreeCratePeriod { get; set; } = TimeSpan.FromHours(4);

        /// <summary>Currencies of a new account.</summary>
        public long StartCoins { get; set; } = 1000;
        public long StartGems { get; set; } = 50;

        /// <summary>Log each request code handled (on by default).</summary>
        public bool LogRequests { get; set; } = true;

        /// <summary>Where the log lines go (default the console).</summary>
        public Action<string> LogWriter { get; set; } = Console.WriteLine;
        #endregion

        /// <summary>The account records, by account id.</summary>
        public Records Records { get; private set; }

        /// <summary>The config tables, read on first use from ConfigFolder.</summary>
        internal Tables Tables
        {
            get { return tables ??= new Tables(ConfigFolder, Log); }
        }

        public void Start()
        {
            Records = Records.Load(DataFile);
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            running = true;
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" };
            acceptThread.Start();
            Log("listening on 127.0.0.1:" + Port);
        }

        public void Stop()
        {
            running = false;
            try { listener?.Stop(); } catch (SocketException) { }
            Session[] open;
            lock (sessions) { open = sessions.ToArray(); sessions.Clear(); }
            foreach (Session s in open) s.Close();
            lock (Sync) Records?.Save();
            Log("stopped");
        }

        /// <summary>Registers the handler of a request code (one per code).</summary>
        public void On(Msg request, Handler handler)
        {
            handlers[(int)request] = handler;
        }

        /// <summary>The open connections (the match module pushes to them).</summary>
        internal Session[] Sessions
        {
            get { lock (sessions) return sessions.ToArray(); }
        }

        internal void Log(string line)
        {
            LogWriter?.Invoke("[GameServer] " + line);
        }

        private void AcceptLoop()
        {
            while (running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { break; }
                catch (ObjectDisposedException) { break; }
                var session = new Session(this, client);
                lock (sessions) sessions.Add(session);
                session.Start();
            }
        }

        internal void Closed(Session session)
        {
            lock (sessions) sessions.Remove(session);
            lock (Sync) Match.OnDisconnect(session);
        }

        /// <summary>One request from a session: the code's handler, or a plain log line for a code nobody handles.</summary>
        internal void Dispatch(Session session, int code, byte[] body)
        {
            lock (Sync)
            {
                if (LogRequests)
                    Log("request " + code + " " + (Enum.IsDefined(typeof(Msg), code) ? ((Msg)code).ToString() : "?")
                        + (session.Record != null ? " from " + session.Record.Id : ""));
                if (!handlers.TryGetValue(code, out Handler handler))
                {
                    Log("no handler for request " + code);
                    return;
                }
                try
                {
                    handler(session, body);
                }
                catch (Exception e)
                {
                    Log("request " + code + " failed: " + e);
                }
                Records.Save();
            }
        }
    }

    /// <summary>One client connection: reads request frames, writes response frames.</summary>
    public sealed class Session
    {
        private readonly Server server;
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly object writeLock = new object();
        private long transactionId;
        private volatile bool closed;

        internal Session(Server server, TcpClient client)
        {
            this.server = server;
            this.client = client;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        internal Server Server => server;

        /// <summary>The account logged in (or created) on this connection.</summary>
        public Record Record { get; internal set; }

        /// <summary>The match module's state for this connection.</summary>
        internal object MatchState { get; set; }

        internal void Start()
        {
            new Thread(ReadLoop) { IsBackground = true, Name = "GameServer session" }.Start();
        }

        internal void Close()
        {
            closed = true;
            try { client.Close(); } catch (Exception) { }
        }

        /// <summary>Reads whole frames whatever the TCP reads split or join: length, code, body.</summary>
        private void ReadLoop()
        {
            var header = new byte[4];
            try
            {
                while (!closed)
                {
                    if (!ReadFully(header, 4)) break;
                    int length = ReadInt(header, 0);
                    if (length < 4 || length > 16 * 1024 * 1024)
                    {
                        server.Log("bad frame length " + length + ", closing");
                        break;
                    }
                    var frame = new byte[length];
                    if (!ReadFully(frame, length)) break;
                    int code = ReadInt(frame, 0);
                    var body = new byte[length - 4];
                    Array.Copy(frame, 4, body, 0, body.Length);
                    server.Dispatch(this, code, body);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            Close();
            server.Closed(this);
        }

        private bool ReadFully(byte[] buffer, int count)
        {
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read <= 0) return false;
                offset += read;
            }
            return true;
        }

        private static int ReadInt(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }

        /// <summary>Sends a message under a code (a response, or a push such as the opponent's shot).</summary>
        public void Send(Msg code, MessageBase message)
        {
            Send((int)code, message.ToByteArray());
        }

        internal void Send(int code, byte[] body)
        {
            // ReceiveThread hands a zero-length body on as null, which ParseFrom refuses: an unset message
            // gets one unknown field (number 15, varint 0), which the parser skips.
            if (body.Length == 0) body = new byte[] { 0x78, 0x00 };
            int length = 8 + 4 + body.Length;
            if (length > ushort.MaxValue)
            {
                server.Log("response " + code + " too long for the 2-byte length (" + length + "), not sent");
                return;
            }
            var frame = new byte[2 + length];
            frame[0] = (byte)(length >> 8);
            frame[1] = (byte)length;
            long tid = Interlocked.Increment(ref transactionId);
            for (int i = 0; i < 8; i++) frame[2 + i] = (byte)(tid >> (56 - 8 * i));
            for (int i = 0; i < 4; i++) frame[10 + i] = (byte)(code >> (24 - 8 * i));
            Array.Copy(body, 0, frame, 14, body.Length);
            lock (writeLock)
            {
                if (closed) return;
                try { stream.Write(frame, 0, frame.Length); }
                catch (IOException) { Close(); }
                catch (ObjectDisposedException) { }
            }
        }
    }
}
