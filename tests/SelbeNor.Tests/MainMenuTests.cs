using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>J2: the main menu's entries, and exit in the trial.</summary>
    public class MainMenuTests
    {
        [Fact]
        public void EntriesLeadToTheirScreensAndTrialExitQuitsFromTheBuyScreen()
        {
            Game1 game;
            string[] shows = Play.Shows(Play.Run(
                "start\nwait 5\na\na\nwait 5\nshow\nb\nb\n" +        // start game: new game, its multiplayer entry
                "down\na\nwait 5\nshow\nb\n" +                      // options
                "down\ndown\na\nwait 5\nshow\nb\n" +                // credits
                "down\ndown\ndown\na\nwait 5\nshow\nb\nwait 5\nshow\n", // exit: buy screen, B quits
                out game));

            Assert.Equal(4, shows.Length);
            Assert.Contains("cue play versus", shows[0]);
            Assert.Contains("ROUNDS", shows[1]);
            Assert.Contains(@"texture Screens\Credits\Credits", shows[2]);
            Assert.Contains(@"texture Screens\TrialMode\BuyFullgame", shows[3]);
            Assert.Contains("cue play SelbeNor_MenuOK", shows[3]);
            GlobalVariable globals = ((IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable))).GetGlobalVariable();
            Assert.True(globals.bIsGameTrialMode);
        }
    }
}
