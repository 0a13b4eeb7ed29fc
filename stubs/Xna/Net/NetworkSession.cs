// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Net): NetworkSession. A session is seen by other
// processes on this machine only. Its host listens on 127.0.0.1 at the port named by the
// environment variable SELBENOR_NET_PORT (default 31310); Find asks whoever listens there, Join
// connects to it. The host is gamer 0 and passes messages between its guests. Network I/O runs on
// background threads; gamers joining, packets and the session's end reach the game in Update().
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public sealed class NetworkSession : IDisposable
    {
        const int DefaultPort = 31310;

        // Messages: a kind byte, then its fields. A guest opens with Query (answered by Info: the
        // session type and whether a place is open) or Enter (answered by Welcome or Full).
        const byte Query = 1, Info = 2, Enter = 3, Welcome = 4, Full = 5, Joined = 6, Left = 7, Data = 8, End = 9;

        readonly List<NetworkGamer> allGamers = new List<NetworkGamer>();
        readonly List<LocalNetworkGamer> localGamers = new List<LocalNetworkGamer>();
        readonly ConcurrentQueue<Action> pending = new ConcurrentQueue<Action>();
        readonly List<Link> links = new List<Link>();   // host: one per guest; guest: the host. Locked for writing.
        NetworkSessionType type;
        int maxGamers;
        TcpListener listener;                           // host only
        string hostGamertag;
        byte nextId = 1;
        volatile bool disposed;

        NetworkSession()
        {
            AllGamers = new GamerCollection<NetworkGamer>(allGamers);
            LocalGamers = new GamerCollection<LocalNetworkGamer>(localGamers);
        }

        /// <summary>Never raised: the stand-in's Guide sends no invites.</summary>
        public static event EventHandler<InviteAcceptedEventArgs> InviteAccepted;

        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        /// <summary>The gamers whose GamerJoined has been raised, local and remote.</summary>
        public GamerCollection<NetworkGamer> AllGamers { get; private set; }

        public GamerCollection<LocalNetworkGamer> LocalGamers { get; private set; }

        bool IsHostSession
        {
            get { return listener != null; }
        }

        /// <summary>Hosts a session on the loopback port; its local gamer is the first signed-in profile.</summary>
        public static NetworkSession Create(NetworkSessionType sessionType, int maxLocalGamers, int maxGamers)
        {
            SignedInGamer profile = LocalProfile();
            NetworkSession session = new NetworkSession();
            session.type = sessionType;
            session.maxGamers = maxGamers;
            session.hostGamertag = profile.Gamertag;
            session.listener = new TcpListener(IPAddress.Loopback, Port());
            session.listener.Start();
            session.pending.Enqueue(() => session.Add(new LocalNetworkGamer(session, 0, profile)));
            new Thread(session.Accept) { IsBackground = true }.Start();
            return session;
        }

        /// <summary>The session hosted on the loopback port, if it is of this type and has a place open.</summary>
        public static AvailableNetworkSessionCollection Find(NetworkSessionType sessionType, int maxLocalGamers,
                                                             NetworkSessionProperties searchProperties)
        {
            LocalProfile();
            List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
            int port = Port();
            try
            {
                using (Link link = Link.Connect(port))
                {
                    link.Stream.Write(Message(Query, null));
                    if (link.In.ReadByte() == Info && link.In.ReadInt32() == (int)sessionType && link.In.ReadBoolean())
                    {
                        found.Add(new AvailableNetworkSession(port));
                    }
                }
            }
            catch (SocketException)
            {
                // Nobody listens on the port: no session.
            }
            catch (IOException)
            {
                // The host went away while answering: no session.
            }
            return new AvailableNetworkSessionCollection(found);
        }

        /// <summary>Joins a session Find returned, as the first signed-in profile.</summary>
        public static NetworkSession Join(AvailableNetworkSession availableSession)
        {
            SignedInGamer profile = LocalProfile();
            Link link = Link.Connect(availableSession.Port);
            link.Stream.Write(Message(Enter, w => w.Write(profile.Gamertag)));
            if (link.In.ReadByte() != Welcome)
            {
                link.Dispose();
                throw new InvalidOperationException("The session is full.");
            }
            NetworkSession session = new NetworkSession();
            byte localId = link.In.ReadByte();
            for (int count = link.In.ReadInt32(); count > 0; count--)
            {
                NetworkGamer gamer = new NetworkGamer(link.In.ReadByte(), link.In.ReadString());
                session.pending.Enqueue(() => session.Add(gamer));
            }
            session.pending.Enqueue(() => session.Add(new LocalNetworkGamer(session, localId, profile)));
            session.links.Add(link);
            new Thread(() => session.Receive(link)) { IsBackground = true }.Start();
            return session;
        }

        public static NetworkSession JoinInvited(int maxLocalGamers)
        {
            throw new InvalidOperationException("No invite has been accepted.");
        }

        /// <summary>Raises what the network brought since the last call: GamerJoined, packets, SessionEnded.</summary>
        public void Update()
        {
            Action next;
            while (!disposed && pending.TryDequeue(out next))
            {
                next();
            }
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            if (IsHostSession)
            {
                listener.Stop();
            }
            lock (links)
            {
                foreach (Link link in links)
                {
                    if (IsHostSession)
                    {
                        Send(link, Message(End, null));
                    }
                    link.Dispose();
                }
                links.Clear();
            }
        }

        /// <summary>Sends a local gamer's packet to every gamer in the session; local ones get it at once.</summary>
        internal void SendData(LocalNetworkGamer sender, byte[] data)
        {
            Deliver(null, sender, data);
        }

        /// <summary>Hands a packet to the local gamers and passes it on to the links but the one it came by.</summary>
        void Deliver(Link from, NetworkGamer sender, byte[] data)
        {
            foreach (LocalNetworkGamer gamer in localGamers)
            {
                gamer.Enqueue(sender, data);
            }
            if (from == null || IsHostSession)
            {
                byte[] message = Message(Data, w => { w.Write(sender.Id); w.Write(data.Length); w.Write(data); });
                lock (links)
                {
                    foreach (Link link in links)
                    {
                        if (link != from)
                        {
                            Send(link, message);
                        }
                    }
                }
            }
        }

        void Add(NetworkGamer gamer)
        {
            allGamers.Add(gamer);
            if (gamer is LocalNetworkGamer)
            {
                localGamers.Add((LocalNetworkGamer)gamer);
            }
            if (GamerJoined != null)
            {
                GamerJoined(this, new GamerJoinedEventArgs(gamer));
            }
        }

        /// <summary>Host: answers queries and lets guests in while there is room.</summary>
        void Accept()
        {
            while (true)
            {
                Link link;
                try
                {
                    link = new Link(listener.AcceptTcpClient());
                }
                catch (Exception)
                {
                    return;   // the listener was stopped
                }
                try
                {
                    bool query = link.In.ReadByte() == Query;
                    string gamertag = query ? null : link.In.ReadString();
                    lock (links)
                    {
                        bool open = !disposed && links.Count + 1 < maxGamers;
                        if (query || !open)
                        {
                            link.Stream.Write(query ? Message(Info, w => { w.Write((int)type); w.Write(open); }) : Message(Full, null));
                            link.Dispose();
                            continue;
                        }
                        link.Id = nextId++;
                        link.Gamertag = gamertag;
                        link.Stream.Write(Message(Welcome, w =>
                        {
                            w.Write(link.Id);
                            w.Write(links.Count + 1);
                            w.Write((byte)0);
                            w.Write(hostGamertag);
                            foreach (Link other in links)
                            {
                                w.Write(other.Id);
                                w.Write(other.Gamertag);
                            }
                        }));
                        byte[] joined = Message(Joined, w => { w.Write(link.Id); w.Write(gamertag); });
                        foreach (Link other in links)
                        {
                            Send(other, joined);
                        }
                        links.Add(link);
                    }
                    NetworkGamer gamer = new NetworkGamer(link.Id, gamertag);
                    pending.Enqueue(() => Add(gamer));
                    new Thread(() => Receive(link)) { IsBackground = true }.Start();
                }
                catch (IOException)
                {
                    link.Dispose();
                }
            }
        }

        /// <summary>Reads one link until it closes; on a guest, its closing ends the session.</summary>
        void Receive(Link link)
        {
            NetworkSessionEndReason reason = NetworkSessionEndReason.Disconnected;
            try
            {
                while (true)
                {
                    byte kind = link.In.ReadByte();
                    if (kind == End)
                    {
                        reason = NetworkSessionEndReason.HostEndedSession;
                        break;
                    }
                    byte id = link.In.ReadByte();
                    if (kind == Joined)
                    {
                        NetworkGamer gamer = new NetworkGamer(id, link.In.ReadString());
                        pending.Enqueue(() => Add(gamer));
                    }
                    else if (kind == Left)
                    {
                        pending.Enqueue(() => allGamers.RemoveAll(g => g.Id == id));
                    }
                    else
                    {
                        byte[] data = link.In.ReadBytes(link.In.ReadInt32());
                        pending.Enqueue(() =>
                        {
                            NetworkGamer sender = allGamers.Find(g => g.Id == id);
                            if (sender != null)
                            {
                                Deliver(link, sender, data);
                            }
                        });
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            link.Dispose();
            if (disposed)
            {
                return;
            }
            if (IsHostSession)
            {
                byte[] left = Message(Left, w => w.Write(link.Id));
                lock (links)
                {
                    links.Remove(link);
                    foreach (Link other in links)
                    {
                        Send(other, left);
                    }
                }
                pending.Enqueue(() => allGamers.RemoveAll(g => g.Id == link.Id));
            }
            else
            {
                pending.Enqueue(() =>
                {
                    if (SessionEnded != null)
                    {
                        SessionEnded(this, new NetworkSessionEndedEventArgs(reason));
                    }
                });
            }
        }

        static SignedInGamer LocalProfile()
        {
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                return gamer;
            }
            throw new GamerPrivilegeException("A signed in gamer profile is required to perform this operation. There are no profiles currently signed in.");
        }

        static int Port()
        {
            string port = Environment.GetEnvironmentVariable("SELBENOR_NET_PORT");
            return string.IsNullOrEmpty(port) ? DefaultPort : int.Parse(port, CultureInfo.InvariantCulture);
        }

        /// <summary>A message as one write: its kind byte, then what body writes.</summary>
        static byte[] Message(byte kind, Action<BinaryWriter> body)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(kind);
            if (body != null)
            {
                body(writer);
            }
            return stream.ToArray();
        }

        /// <summary>Writes a message; a link that has gone is left to its reader to notice.</summary>
        static void Send(Link link, byte[] message)
        {
            try
            {
                link.Stream.Write(message);
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>One TCP connection to another session on this machine.</summary>
        sealed class Link : IDisposable
        {
            public readonly TcpClient Client;
            public readonly NetworkStream Stream;
            public readonly BinaryReader In;
            public byte Id;
            public string Gamertag;

            public Link(TcpClient client)
            {
                Client = client;
                Client.NoDelay = true;
                Stream = client.GetStream();
                In = new BinaryReader(Stream);
            }

            public static Link Connect(int port)
            {
                TcpClient client = new TcpClient();
                client.Connect(IPAddress.Loopback, port);
                return new Link(client);
            }

            public void Dispose()
            {
                Client.Close();
            }
        }
    }
}
