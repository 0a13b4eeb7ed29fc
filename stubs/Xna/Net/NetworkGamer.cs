// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Net): NetworkGamer and LocalNetworkGamer. The
// host is gamer 0 in every session; a local gamer is the signed-in profile that created or joined.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public class NetworkGamer : Gamer
    {
        internal NetworkGamer(byte id, string gamertag)
        {
            Id = id;
            Gamertag = gamertag;
        }

        /// <summary>The gamer's number in its session; the host's is 0.</summary>
        internal byte Id { get; private set; }

        public bool IsHost
        {
            get { return Id == 0; }
        }

        public bool IsLocal
        {
            get { return this is LocalNetworkGamer; }
        }
    }

    public sealed class LocalNetworkGamer : NetworkGamer
    {
        readonly NetworkSession session;
        readonly Queue<KeyValuePair<NetworkGamer, byte[]>> inbox = new Queue<KeyValuePair<NetworkGamer, byte[]>>();

        internal LocalNetworkGamer(NetworkSession session, byte id, SignedInGamer signedInGamer)
            : base(id, signedInGamer.Gamertag)
        {
            this.session = session;
            SignedInGamer = signedInGamer;
        }

        public SignedInGamer SignedInGamer { get; private set; }

        public bool IsDataAvailable
        {
            get { return inbox.Count > 0; }
        }

        /// <summary>Sends what data holds to every gamer in the session (this one too) and empties data.</summary>
        public void SendData(PacketWriter data, SendDataOptions options)
        {
            session.SendData(this, data.Take());
        }

        /// <summary>Puts the oldest packet into data; returns its length.</summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            if (inbox.Count == 0)
            {
                throw new InvalidOperationException("There is no packet to receive.");
            }
            KeyValuePair<NetworkGamer, byte[]> packet = inbox.Dequeue();
            sender = packet.Key;
            data.Fill(packet.Value);
            return packet.Value.Length;
        }

        internal void Enqueue(NetworkGamer sender, byte[] data)
        {
            inbox.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(sender, data));
        }
    }
}
