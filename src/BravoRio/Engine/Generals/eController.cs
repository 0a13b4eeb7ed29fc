/*
 * Names two controller slots, Master and Secondary, numbered from one.
 */
namespace BravoRio.Engine.Generals
{
    public enum eController
    {
        Master = 1,
        Secondary = 2
    }

}
