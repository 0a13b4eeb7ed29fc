using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>J6: the tutorial's sections and pages, and B back to new game.</summary>
    public class TutorialTests
    {
        [Fact]
        public void APagesRightTheRightStickBothWaysAndBGoesBack()
        {
            // main menu → new game → tutorial, down to its third section (perfect hit, power bar);
            // A, A, right stick left; B, and A on new game's first entry
            string[] shows = Play.Shows(Play.Run(
                "wait 5\nstart\nwait 10\na\ndown\ndown\na\nwait 5\ndown\ndown\nshow\n" +
                "a\nshow\na\nshow\nrleft\nshow\nb\nwait 5\na\nwait 5\nshow\n"));

            // the page on the info plane: perfect hit, A to the power bar (the last), back with the stick
            const string Page = @"mesh Screens\MainMenu\Mod_MainMenuInfo_Plane_00 Mod_MainMenuInfo_Plane_00 at 0.00,0.00,0.00 ColorMap=Screens\MainMenu\Tutorial\Tutorial_";
            Assert.Contains(Page + "PerfectHit ", shows[0]);
            Assert.Contains(Page + "Powerbar ", shows[1]);
            Assert.Contains(Page + "Powerbar ", shows[2]);
            Assert.Contains(Page + "PerfectHit ", shows[3]);
            Assert.Contains("texture RenderTarget", shows[0]);
            Assert.DoesNotContain(@"Video\MainMenu", shows[0]);
            Assert.Contains("cue play SelbeNor_TextfieldChange", shows[1]);
            Assert.DoesNotContain("cue play SelbeNor_TextfieldChange", shows[2]);
            Assert.Contains("cue play SelbeNor_TextfieldChange", shows[3]);
            Assert.Contains("cue play SelbeNor_MenuBack", shows[4]);
            Assert.Contains("cue play versus", shows[4]);
        }
    }
}
