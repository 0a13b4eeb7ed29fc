// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Net): the enums and event arguments the game uses
// with NetworkSession (XNA's values).
using System;

namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType
    {
        PlayerMatch = 2,
    }

    public enum SendDataOptions
    {
        InOrder = 2,
    }

    public enum NetworkSessionEndReason
    {
        HostEndedSession = 1,
        Disconnected = 3,
    }

    public class GamerJoinedEventArgs : EventArgs
    {
        public GamerJoinedEventArgs(NetworkGamer gamer)
        {
            Gamer = gamer;
        }

        public NetworkGamer Gamer { get; private set; }
    }

    public class NetworkSessionEndedEventArgs : EventArgs
    {
        public NetworkSessionEndedEventArgs(NetworkSessionEndReason endReason)
        {
            EndReason = endReason;
        }

        public NetworkSessionEndReason EndReason { get; private set; }
    }

    /// <summary>
    /// Carries nothing here, while XNA's version exposes the accepting Gamer and IsCurrentSession.
    /// </summary>
    public class InviteAcceptedEventArgs : EventArgs
    {
    }
}
