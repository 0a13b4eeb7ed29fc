// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.GamerServices): Gamer, SignedInGamer,
// SignedInGamerCollection and SignedInEventArgs. Local profiles only; nobody is signed in when a
// game starts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public abstract class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }

        public string Gamertag { get; internal set; }

        public object Tag { get; set; }
    }

    public sealed class SignedInGamer : Gamer
    {
        internal SignedInGamer(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
            // The gamertag is made from the pad, "Player " plus the enum name such as One, unlike
            // XNA, where it is the profile's own name.
            Gamertag = "Player " + playerIndex;
        }

        public PlayerIndex PlayerIndex { get; private set; }

        public static event EventHandler<SignedInEventArgs> SignedIn;

        /// <summary>Signs in a profile on that pad and raises SignedIn.</summary>
        internal static void SignIn(PlayerIndex playerIndex)
        {
            SignedInGamer gamer = new SignedInGamer(playerIndex);
            SignedInGamers.Set(playerIndex, gamer);
            if (SignedIn != null)
            {
                SignedIn(null, new SignedInEventArgs(gamer));
            }
        }

        /// <summary>A new game: nobody signed in, nobody listening.</summary>
        internal static void Reset()
        {
            // Dropping every handler means code that subscribed for an earlier game must subscribe
            // again; XNA has no such reset.
            SignedIn = null;
            for (PlayerIndex pad = PlayerIndex.One; pad <= PlayerIndex.Four; pad++)
            {
                SignedInGamers.Set(pad, null);
            }
        }
    }

    public sealed class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        readonly SignedInGamer[] gamers = new SignedInGamer[4];

        internal SignedInGamerCollection()
        {
        }

        /// <summary>The profile signed in on that pad, or null.</summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers[(int)index]; }
        }

        public int Count
        {
            get
            {
                int count = 0;
                foreach (SignedInGamer gamer in this)
                {
                    count++;
                }
                return count;
            }
        }

        public IEnumerator<SignedInGamer> GetEnumerator()
        {
            foreach (SignedInGamer gamer in gamers)
            {
                if (gamer != null)
                {
                    yield return gamer;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Set(PlayerIndex index, SignedInGamer gamer)
        {
            gamers[(int)index] = gamer;
        }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; private set; }
    }
}
