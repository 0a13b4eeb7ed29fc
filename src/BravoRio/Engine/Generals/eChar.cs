namespace BravoRio.Engine.Generals
{
    /// <summary>
    /// Colour of a fighter, as stored in sPlayer1Char / sPlayer2Char: the same order as the
    /// fighters Diko, Nihil, Gooze and Isi.
    /// </summary>
    public enum eChar
    {
        Rot = 0,
        Blau = 1,
        Gruen = 2,
        Gelb = 3
    }

}
