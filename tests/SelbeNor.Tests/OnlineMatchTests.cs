using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// J16: the game hosts an online match that another copy joins over loopback. The host is
    /// Game1 on the pad script; the joiner is a NetworkSession the script drives between the
    /// host's frames, sending and reading the guest's packets as the game's other copy would
    /// (a second Game1 can't run beside the first: the stand-in's screen, pad and sign-in are
    /// one per process).
    /// </summary>
    public class OnlineMatchTests
    {
        /// <summary>Splash, main menu (start game), new game (multiplayer), the first mode, Online.</summary>
        const string ToOnline = "wait 5\nstart\nwait 30\na\nwait 30\na\nwait 30\na\nwait 30\ndown\nwait 10\na\nwait 30\nshow";

        NetworkSession joiner;
        readonly PacketWriter writer = new PacketWriter();
        readonly PacketReader reader = new PacketReader();
        /// <summary>Where the joiner stands: the guest's end of the arena.</summary>
        Vector3 vJoiner = new Vector3(0, 0, -150);
        /// <summary>The host's last packet as the joiner read it.</summary>
        bool bJoinerHasBall;
        Vector3 vBall;
        /// <summary>The ball as the joiner held it aside, before its throw.</summary>
        Vector3 vBallHeld;
        bool bJoinerHeldBall;
        readonly List<float> ballZ = new List<float>();
        NetworkSessionEndReason? endReason;
        /// <summary>The joiner's level on the selection screen (2: ready), until the host plays.</summary>
        int iJoinerLevel;
        bool bHostPlays;
        /// <summary>The joiner throws on its next frame with the ball.</summary>
        bool bJoinerThrows;

        /// <summary>
        /// One frame of the joiner: what arrived, then to the host its selection (four Int32) or
        /// its position, and while it holds the ball whether it has thrown it (straight: 0).
        /// </summary>
        void JoinerFrame()
        {
            joiner.Update();
            LocalNetworkGamer gamer = joiner.LocalGamers[0];
            bool bHeld = bJoinerHasBall;
            while (gamer.IsDataAvailable)
            {
                NetworkGamer sender;
                gamer.ReceiveData(reader, out sender);
                if (sender.IsLocal || reader.Length == 16)
                    continue;
                bHostPlays = true;
                reader.ReadVector3();
                bJoinerHasBall = reader.ReadBoolean();
                vBall = reader.ReadVector3();
                ballZ.Add(vBall.Z);
            }
            if (!bHostPlays)
            {
                writer.Write(20);
                writer.Write(iJoinerLevel);
                writer.Write(20);
                writer.Write(100);
            }
            else
            {
                writer.Write(vJoiner);
                if (bHeld)
                {
                    writer.Write(bJoinerThrows);
                    writer.Write((short)0);
                }
            }
            gamer.SendData(writer, SendDataOptions.InOrder);
        }

        /// <summary>Host frames, each with a joiner frame, until done (10 s at most: the network runs on threads).</summary>
        IEnumerable<string> Frames(Func<bool> done)
        {
            for (Stopwatch w = Stopwatch.StartNew(); !done() && w.Elapsed.TotalSeconds < 10; )
            {
                JoinerFrame();
                yield return "wait 1";
            }
        }

        IEnumerable<string> Script()
        {
            foreach (string line in ToOnline.Split('\n'))
                yield return line;
            yield return "a";                       // create
            using (AvailableNetworkSessionCollection found = NetworkSession.Find(NetworkSessionType.PlayerMatch, 1, null))
            {
                joiner = NetworkSession.Join(found[0]);
            }
            joiner.SessionEnded += (sender, e) => endReason = e.EndReason;
            // Both choose a fighter and mark themselves ready: the host with A twice.
            int iFrames = 0;
            foreach (string line in Frames(() => ++iFrames > 10))
                yield return line;
            yield return "show";
            iJoinerLevel = 2;
            foreach (string line in "a\nwait 10\na".Split('\n'))
                yield return line;
            foreach (string line in Frames(() => ballZ.Count > 0))
                yield return line;
            yield return "x";                       // the host shoots straight at the joiner
            foreach (string line in Frames(() => bJoinerHasBall))
                yield return line;
            foreach (string line in "start\nwait 10\na\nwait 10".Split('\n'))
                yield return line;                  // pause and resume
            vJoiner.X = 40;                         // the joiner steps aside with the ball
            foreach (string line in Frames(() => vBall.X == 40))
                yield return line;
            yield return "show";
            vBallHeld = vBall;
            bJoinerHeldBall = bJoinerHasBall;
            bJoinerThrows = true;                   // the joiner's throw flies to the host's end
            foreach (string line in Frames(() => vBall.Z > 100))
                yield return line;
            // Pause, quit, yes: the host leaves, which ends the joiner's session.
            foreach (string line in "start\nwait 10\ndown\nwait 10\na\nwait 10\na\nwait 30\nshow".Split('\n'))
                yield return line;
            foreach (string line in Frames(() => endReason != null))
                yield return line;
        }

        [Fact]
        public void HostsAMatchThatAnotherCopyJoins()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string port = ((IPEndPoint)free.LocalEndpoint).Port.ToString();
            free.Stop();
            Environment.SetEnvironmentVariable("SELBENOR_NET_PORT", port);
            string[] shows;
            try
            {
                IEnumerator<string> script = Script().GetEnumerator();
                Game1 game;
                shows = Play.Shows(Play.Run(() => script.MoveNext() ? script.Current : null, out game));
            }
            finally
            {
                if (joiner != null)
                    joiner.Dispose();
                Environment.SetEnvironmentVariable("SELBENOR_NET_PORT", null);
            }

            Assert.Contains("guide signin One", shows[0]);
            Assert.Contains("A = create session", shows[0]);
            Assert.Contains("cue play MusikIngame", shows[0]);

            // Once the joiner is in, each side's choice of fighter shows until both are ready.
            Assert.Contains("text \"<---\" at 200,20", shows[1]);
            Assert.Contains("text \"Gooze\" at 500,20", shows[1]);

            // The host's ball flew to the joiner's end and the joiner caught it; the ball, held at
            // the joiner's side, follows the joiner's move on the host, and the joiner's throw
            // flies it to the host's end.
            Assert.Equal(150, ballZ[0]);
            Assert.True(vBallHeld.Z <= -130);
            Assert.True(bJoinerHeldBall);
            Assert.Equal(40, vBallHeld.X);
            Assert.True(vBall.Z > 100);
            Assert.DoesNotContain("Waiting for other Player", shows[2]);
            Assert.DoesNotContain("text \"Gooze\"", shows[2]);
            Assert.DoesNotContain("PauseScreen", shows[2]);
            Assert.DoesNotContain("RenderTarget", shows[2]);
            Assert.Contains("cue play SelbeNor_Annahme", shows[2]);

            Assert.Contains(@"texture Video\MainMenu", shows[3]);
            Assert.DoesNotContain("Mutliplayer", shows[3]);
            Assert.Equal(NetworkSessionEndReason.HostEndedSession, endReason);
        }
    }
}
