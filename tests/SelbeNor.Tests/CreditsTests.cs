/*
 * Scripts the main menu into the credits and back with B, checking both shows.
 */
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>J4: the credits, and back to the main menu.</summary>
    public class CreditsTests
    {
        [Fact]
        public void CreditsShownAndBGoesBackToTheMainMenu()
        {
            // The two downs move to the third entry, which is the credits.
            string[] shows = Play.Shows(Play.Run("start\nwait 5\ndown\ndown\na\nwait 5\nshow\nb\nwait 5\nshow\n"));

            Assert.Contains(@"texture Screens\Credits\Credits at 0,0 size 1920x1080", shows[0]);
            Assert.DoesNotContain(@"Video\MainMenu", shows[0]);

            Assert.DoesNotContain("Credits", shows[1]);
            Assert.Contains(@"texture Video\MainMenu at 0,0 size 1920x1080", shows[1]);
            // B's return plays the back cue together with the menu redraw.
            Assert.Contains("cue play SelbeNor_MenuBack", shows[1]);
        }
    }
}
