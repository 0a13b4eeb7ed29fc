/*
 * Declares saving Settings, forcing a numbered player's login, and KillPlayer2.
 */
namespace SelbeNor.Interace
{
    public interface IStorageManager
    {
        void DoSaveSetting(Settings sg);

        void ForceUserToLogIn(int iPlayer);

        void KillPlayer2();
    }

}
