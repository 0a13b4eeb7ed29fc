using System.Text.RegularExpressions;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// J17: in a local match the announcer and the rumble on both pads follow the options, while
    /// the effects play on. (Music volume and the single-player kick-off's rumble: OptionTests,
    /// InputStorageTests.)
    /// </summary>
    public class SoundAndRumbleTests
    {
        /// <summary>The moderator's lines (SoundManager): on hits, perfect returns, criticals and silence.</summary>
        const string Announcer = @"cue play (Hit|Conter|Crit|HitAfter10Seconds|10SecWithoutHit)\b";

        /// <summary>The trial's local match until pad 1 has hit pad 2's tank four times.</summary>
        static string FourHits(string strOptions)
        {
            Game1 game;
            return Play.Run(LocalMatch.Script(LocalMatch.PlayUntil(LocalMatch.ToMatch(0, strOptions), LocalMatch.Shots,
                last => last.Contains("cue play SelbeNor_Tanktreffer") && Regex.Matches(Play.Shown(), "cue play SelbeNor_Tanktreffer").Count >= 4)), out game);
        }

        [Fact]
        public void ModeratorAndRumbleOffSilenceTheAnnouncerAndStillBothPads()
        {
            string on = FourHits("");
            Assert.Matches(Announcer, on);
            Assert.Contains("rumble Two 0.70 0.70", on);   // the kick-off
            Assert.Contains("rumble Two 0.50 0.50", on);   // a hit on his tank
            // options: moderator (second line) off, rumble (third line) off, back, up to start game
            string off = FourHits("down;a;wait 5;down;left;down;left;b;wait 5;up;");
            Assert.Contains("cue play SelbeNor_Tanktreffer", off);
            Assert.DoesNotMatch(Announcer, off);
            Assert.DoesNotContain("rumble", off);
        }
    }
}
