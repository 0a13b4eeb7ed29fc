namespace BravoRio.Engine.Generals
{
    /// <summary>
    /// Direction for Logic.TranslatePlayer: RIGHT moves along +X, LEFT along -X.
    /// </summary>
    public enum TranslateType
    {
        RIGHT = 0,
        LEFT = 1
    }

}
