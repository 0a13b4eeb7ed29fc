using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// Issue 5: the input service as the screens and the match use it. (Settings saved at one
    /// start and applied at the next: OptionTests.)
    /// </summary>
    public class InputStorageTests
    {
        const string MainMenu = "wait 5\nstart\nwait 10\n";

        [Fact]
        public void APressIsSeenOncePerPadAndNotByTheNextScreen()
        {
            // The second pad's a does nothing; then main menu → new game → multiplayer mode, which
            // is updated in the same frame as new game and must not take the same a.
            string o = Play.Run(MainMenu + "2 a\na\na\nwait 10\nshow\n");

            Assert.Contains("cue play versus", o);
            Assert.DoesNotContain("chooseyourgladiator", o);
        }

        [Fact]
        public void KickOffRumbleStopsAfterItsTimeAndNotAtAllWithRumbleOff()
        {
            // new game → single player → Soft → the trial's fighters → its info page → the kick-off
            const string KickOff = "a\ndown\na\na\na\na\na\nwait 20\n";

            // Start pauses the match, so nothing renews the rumble (0.1 s): it goes on for a few
            // frames and stops when its time is up.
            string[] on = Play.Shows(Play.Run(MainMenu + KickOff + "show\nhold 1 start\nshow\nwait 10\nshow\n"));
            Assert.Contains("rumble One 0.70 0.70", on[0]);
            Assert.DoesNotContain("rumble One", on[1]);
            Assert.Contains("rumble One 0.00 0.00", on[2]);

            // options: rumble (third line) off, back, up to start game
            string off = Play.Run(MainMenu + "down\na\nwait 5\ndown\ndown\nleft\nb\nwait 5\nup\n" + KickOff + "show\n");
            Assert.Contains("cue play SelbeNor_HandicapDown", off);
            Assert.Contains("cue play SelbeNor_BackgroundDoorclose", off);
            Assert.DoesNotContain("rumble One", off);
        }
    }
}
