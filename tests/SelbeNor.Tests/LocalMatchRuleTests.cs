using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SelbeNor.Entity;
using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// The rules the local match rests on, played through Game1: the multiplayer modes 2 (perfect),
    /// 3 (fast) and 4 (splotch) — mode 1's base file: GameDataTests — and the trial's health limit.
    /// </summary>
    public class LocalMatchRuleTests
    {
        /// <summary>The full game's match in the mode `iModeSteps` down the list, to its first serve.</summary>
        static IEnumerable<string> Serve(int iModeSteps)
        {
            return LocalMatch.PlayUntil(LocalMatch.ToMatch(iModeSteps), "wait 1", last => last.Contains("cue play Ingame_round1"));
        }

        static int Count(string strText, string strIn)
        {
            return Regex.Matches(strIn, Regex.Escape(strText)).Count;
        }

        [Fact]
        public void PerfectModeSpeedsThePerfectReturnUpBy80AndAMissOrAHitResetsIt()
        {
            const string Catch = "cue play SelbeNor_Annahme";
            List<float> speeds = new List<float>();
            // presses, notes the ball's speed, and shows the frames until the catch or hit
            IEnumerable<string> Press(string strPress, string strUntil = null)
            {
                yield return strPress;
                speeds.Add(LocalMatch.Globals().fBallSpeed);
                foreach (string l in strUntil == null ? new string[0] : LocalMatch.Until(strUntil)) yield return l;
            }
            // Pad 2 stands in the ball's way. Each side's first shot only starts its timing; then
            // pad 1 returns a frame after the catch (perfect), pad 2 a third of a second after it
            // (a miss), pad 1 again at once, and pad 2 steps aside (a hit).
            IEnumerable<string> rally = Press("x", Catch).Concat(Press("2 x", Catch)).Concat(Press("x", Catch))
                .Concat(Press("wait 20")).Concat(Press("2 x", Catch)).Concat(Press("x"))
                .Concat(Press("hold 40 2 up", "cue play SelbeNor_Tanktreffer")).Concat(Press("wait 1"));
            Game1 game;
            string o = Play.Run(LocalMatch.Script(Serve(3).Concat(rally)), out game, fullGame: true);
            Assert.Equal(2, LocalMatch.Globals().sGameMode);
            Assert.Equal(2, Count("cue play SelbeNor_PerfAnnahme", o));
            Assert.Equal(new[] { 300f, 300f, 380f, 380f, 300f, 380f, 380f, 300f }, speeds);
        }

        [Fact]
        public void FastModeStartsEachRound25SlowerAddsThreeOnEveryShotAndHasNoItems()
        {
            List<float> speeds = new List<float>();
            List<bool> items = new List<bool>();
            IEnumerable<string> Record(IEnumerable<string> lines)
            {
                foreach (string l in lines) yield return l;
                GlobalVariable g = LocalMatch.Globals();
                speeds.AddRange(new[] { g.fBallSpeed, g.fPlayer1Speed, g.fPlayer2Speed });
            }
            bool ItemShown()
            {
                Item item;
                ((IGlobalVariable)Play.Current.Services.GetService(typeof(IGlobalVariable))).getItem(out item);
                return item.bActivate;
            }
            Game1 game;
            Play.Run(LocalMatch.Script(Record(Serve(2)).Concat(Record(new[] { "x" }))
                .Concat(LocalMatch.PlayUntil("wait 1", LocalMatch.Shots, last => { items.Add(ItemShown()); return last.Contains("cue play Ingame_player1wins"); }))
                .Concat(Record(LocalMatch.PlayUntil("wait 1", LocalMatch.Shots, last => last.Contains("cue play Ingame_round2"))))), out game, fullGame: true);
            Assert.Equal(3, LocalMatch.Globals().sGameMode);
            // base ball 300, players 225 (Diko's 250 - 25): 25 less at each round's start, 3 more for a shot
            Assert.Equal(new[] { 275f, 200f, 200f, 278f, 203f, 203f, 275f, 200f, 200f }, speeds);
            Assert.True(items.Count > 10);
            Assert.DoesNotContain(true, items);
        }

        [Fact]
        public void SplotchModeLeavesOneSplatterOnTheScreenForEveryHit()
        {
            const string Hit = "cue play SelbeNor_Tanktreffer";
            Game1 game;
            string o = Play.Run(LocalMatch.Script(LocalMatch.PlayUntil(LocalMatch.ToMatch(4), LocalMatch.Shots, last => last.Contains(Hit) && Count(Hit, Play.Shown()) >= 3)
                .Concat(new[] { "wait 5", "show" })), out game, fullGame: true);
            Assert.Equal(4, LocalMatch.Globals().sGameMode);
            int iHits = Count(Hit, o);
            Assert.True(iHits >= 3);
            Assert.Equal(iHits, Count(@"texture Screens\TrialMode\splatter", Play.LastShow()));
        }

        [Fact]
        public void TrialMatchFreezesAtTenHealthAndEndsOnTheBuyScreen()
        {
            const string Limit = @"texture Screens\TrialMode\end_of_trail_nobackground_notexts";
            Game1 game;
            string o = Play.Run(LocalMatch.Script(LocalMatch.PlayUntil(LocalMatch.ToMatch(0), LocalMatch.Shots, last => last.Contains(Limit))
                .Concat(new[] { "x", "wait 450", "show" })
                .Concat(LocalMatch.Until(@"texture Screens\TrialMode\BuyFullgame"))), out game);
            string[] shows = Play.Shows(o);
            // Diko at the trial's 150 %: 165 health, 10 a hit; the sixteenth leaves 5
            Assert.Equal(16, Count("cue play SelbeNor_Tanktreffer", o));
            int iLimit = System.Array.FindIndex(shows, s => s.Contains(Limit));
            Assert.DoesNotMatch("cue play SelbeNor_(Abschuss|PerfAnnahme)", shows[iLimit + 1]);
            Assert.DoesNotContain("Ingame_player1wins", o);
            Assert.Contains(@"texture Screens\TrialMode\BuyFullgame", shows[shows.Length - 1]);
        }
    }
}
