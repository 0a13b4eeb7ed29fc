using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>J5: new game, its entries by the stick, and B back to the main menu.</summary>
    public class NewGameTests
    {
        [Fact]
        public void BGoesBackToTheMainMenuAndTheStickStopsAtTheLastEntry()
        {
            // main menu → new game, B back; again, down three times (the last stops at tutorial)
            // and up to single player
            string[] shows = Play.Shows(Play.Run(
                "wait 5\nstart\nwait 10\na\nb\nwait 5\nshow\na\ndown\ndown\ndown\nup\na\nwait 5\nshow\n"));

            Assert.Contains("cue play SelbeNor_MenuBack", shows[0]);
            Assert.Contains("cue play solo", shows[1]);
            Assert.DoesNotContain("versus", shows[1]);
        }
    }
}
