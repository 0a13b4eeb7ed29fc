namespace BravoRio.Engine.Generals
{
    /// <summary>
    /// Direction for Logic.TranslateLaserTarget: RIGHT moves along +X, LEFT along -X.
    /// </summary>
    public enum TranslateTypeLaser
    {
        RIGHT = 0,
        LEFT = 1
    }

}
