using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SelbeNor.Tests
{
    /// <summary>
    /// Plays the single-player match the way a player does, from what `show` prints: presses the
    /// kick-off's shown button, starts the finisher when "Finisher ready" shows and presses its
    /// combo, and otherwise moves, shoots and uses items. A test gives it the lines that lead to
    /// the match and what to do each time the try-again screen shows.
    /// </summary>
    sealed class MatchPlayer
    {
        /// <summary>Main menu → new game: single player → difficulty Soft → the choice of fighters.</summary>
        public const string ToChoose = "wait 5;start;wait 30;a;wait 30;down;wait 30;a;wait 30;a;wait 30;";

        /// <summary>Full game: Diko against Diko at 100/100.</summary>
        public const string ToMatch = ToChoose + "a;a;a;a;wait 30";

        readonly string[] moves;
        readonly Queue<string> lines = new Queue<string>();
        readonly Func<string, string> atTryAgain;
        int iMove;
        int iLooks;
        bool bLooked;

        /// <summary>
        /// moves are played in turn while nothing else asks for a button (e.g. "x,a,y,up,b,down");
        /// atTryAgain gets the try-again screen's show and answers the lines to play next (";"
        /// between them), or null to end the game.
        /// </summary>
        public MatchPlayer(string toMatch, string moves, Func<string, string> atTryAgain)
        {
            Queue(toMatch);
            this.moves = moves.Split(',');
            this.atTryAgain = atTryAgain;
        }

        void Queue(string script)
        {
            foreach (string line in script.Split(';', '\n'))
            {
                lines.Enqueue(line);
            }
        }

        public string Next()
        {
            if (lines.Count > 0)
            {
                return lines.Dequeue();
            }
            bLooked = !bLooked;
            if (bLooked)
            {
                return "show";
            }

            // A match that does not end stops the game here instead of holding up the test.
            if (++iLooks > 10000 || Play.ShownLength() > 100000000)
            {
                return null;
            }
            string last = Play.LastShow();
            if (last.Contains(@"texture Screens\TryAgain\tryagain at"))
            {
                string next = atTryAgain(last);
                if (next == null)
                {
                    return null;
                }
                Queue(next);
                return "wait 1";
            }
            if (last.Contains(@"texture Screens\KickOff\kickoff at") || last.Contains(@"texture Screens\KickOff\Rage at"))
            {
                // The finisher marks the player's progress at 320 + 115 × step; its button at that step is
                // drawn at 346 + 115 × step, the kick-off's one button at 346.
                Match step = Regex.Match(last, @"Trigger_01 at 796,(\d+)");
                int y = 346 + (step.Success ? int.Parse(step.Groups[1].Value) - 320 : 0);
                Match button = Regex.Match(last, @"texture Screens\\KickOff\\(a|b|x|y) at 913," + y + " ");
                return button.Success ? button.Groups[1].Value : "wait 5";
            }
            if (last.Contains(@"texture Screens\KickOff\Tex_door_left_BG"))
            {
                // The try-again screen's doors close over the match: the player waits for its menu.
                return "wait 20";
            }
            if (last.Contains(@"texture Game\Finisher_ready at"))
            {
                return "b";
            }
            return moves[iMove++ % moves.Length];
        }
    }
}
