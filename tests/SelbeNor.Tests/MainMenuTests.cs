using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>J2: the main menu's entries, lit as the stick moves, and exit in the trial.</summary>
    public class MainMenuTests
    {
        [Fact]
        public void EntriesLeadToTheirScreensAndTrialExitQuitsFromTheBuyScreen()
        {
            Game1 game;
            string[] shows = Play.Shows(Play.Run(
                "start\nwait 5\nshow\na\na\nwait 5\nshow\nb\nb\n" +  // start game: new game, its multiplayer entry
                "down\nwait 5\nshow\na\nwait 5\nshow\nb\n" +        // options
                "down\ndown\na\nwait 5\nshow\nb\n" +                // credits
                "down\ndown\ndown\na\nwait 5\nshow\nb\nwait 5\nshow\n", // exit: buy screen, B quits
                out game));

            Assert.Equal(6, shows.Length);
            // the cylinder's display of the entry the stick is on is lit
            const string Display = @"mesh Screens\\MainMenu\\Mod_MainMenu_Cylinder menu_display_0";
            Assert.Matches(Display + "0 .*fBlendValue=1.00", shows[0]);
            Assert.Matches(Display + "1 .*fBlendValue=0.00", shows[0]);
            Assert.Matches(Display + "0 .*fBlendValue=0.00", shows[2]);
            Assert.Matches(Display + "1 .*fBlendValue=1.00", shows[2]);
            Assert.Contains("cue play versus", shows[1]);
            Assert.Contains("ROUNDS", shows[3]);
            Assert.Contains(@"texture Screens\Credits\Credits", shows[4]);
            Assert.Contains(@"texture Screens\TrialMode\BuyFullgame", shows[5]);
            Assert.Contains("cue play SelbeNor_MenuOK", shows[5]);
            GlobalVariable globals = ((IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable))).GetGlobalVariable();
            Assert.True(globals.bIsGameTrialMode);
        }
    }
}
