using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>J3: options, applied at once, saved, read back at the next start.</summary>
    public class OptionTests
    {
        [Fact]
        public void MusicVolumeIsAppliedAtOnceSavedWithBAndAppliedAtTheNextStart()
        {
            Game1 game;
            // main menu → options (second entry), down three lines to the music volume, five steps left
            string[] shows = Play.Shows(Play.Run(
                "wait 5\nstart\nwait 10\ndown\na\nwait 5\ndown\ndown\ndown\n" +
                "left\nleft\nleft\nleft\nleft\nshow\nb\nwait 5\nshow\n", out game));

            Assert.Contains("text \"> MUSIC 50\"", shows[0]);
            Assert.Contains("volume Music 0.50", shows[0]);
            Assert.Contains("cue play SelbeNor_MenuBack", shows[1]);
            Assert.DoesNotContain("MUSIC", shows[1]);
            Assert.Equal(50, Settings(game).iMusik);

            string next = Play.Run("wait 5\nshow\n", out game, keepStorage: true);
            Assert.Contains("volume Music 0.50", next);
            Assert.Equal(50, Settings(game).iMusik);
        }

        static global::Settings Settings(Game1 game)
        {
            return ((IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable))).getSettings();
        }
    }
}
