// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Net): AvailableNetworkSession, the collection
// NetworkSession.Find returns, and NetworkSessionProperties (Find takes it; nothing is matched on it).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>A session hosted on this machine, at a loopback port.</summary>
    public sealed class AvailableNetworkSession
    {
        internal AvailableNetworkSession(int port)
        {
            Port = port;
        }

        internal int Port { get; private set; }
    }

    public sealed class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>, IDisposable
    {
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> sessions)
            : base(sessions)
        {
        }

        /// <summary>Find holds no connection open, so there is nothing to free.</summary>
        public void Dispose()
        {
        }
    }

    public class NetworkSessionProperties
    {
    }
}
