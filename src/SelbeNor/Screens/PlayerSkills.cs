namespace SelbeNor.Screens
{
    /// <summary>
    /// The four fighters, in the order Gladiator.Draw and the screens use for their helmets,
    /// colours and symbols.
    /// </summary>
    public enum PlayerSkills
    {
        Diko = 0,
        Nihil = 1,
        Gooze = 2,
        Isi = 3
    }
}
