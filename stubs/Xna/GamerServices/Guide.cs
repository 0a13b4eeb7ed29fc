// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.GamerServices): Guide. The licence check stays in
// force: the billing stand-in answers unpaid, so IsTrialMode is true unless a test sets
// SimulateTrialMode to false. The Guide closes at once: sign-in signs in local profiles, the
// marketplace buys nothing, the storage selector picks the one device.
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>Signs in one local profile per pane, on the first pads from One up that have none.</summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (PlayerIndex pad = PlayerIndex.One; pad <= PlayerIndex.Four && paneCount > 0; pad++)
            {
                if (Gamer.SignedInGamers[pad] == null)
                {
                    Screen.Guide("signin " + pad);
                    SignedInGamer.SignIn(pad);
                    paneCount--;
                }
            }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Screen.Guide("marketplace " + player);
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            TaskCompletionSource<StorageDevice> selection = new TaskCompletionSource<StorageDevice>(state);
            selection.SetResult(new StorageDevice());
            if (callback != null)
            {
                callback(selection.Task);
            }
            return selection.Task;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }
    }
}
