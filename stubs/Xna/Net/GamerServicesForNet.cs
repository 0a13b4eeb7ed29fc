// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.GamerServices): the two gamer-services types only
// the Net stand-in uses. GamerCollection<T> is the type of NetworkSession.AllGamers/LocalGamers
// (a read-only view the session fills in Update); GamerPrivilegeException is what
// NetworkSession.Create, Find and Join throw when no profile is signed in.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerCollection<T> : ReadOnlyCollection<T> where T : Gamer
    {
        internal GamerCollection(IList<T> gamers)
            : base(gamers)
        {
        }
    }

    public class GamerPrivilegeException : Exception
    {
        public GamerPrivilegeException(string message)
            : base(message)
        {
        }
    }
}
