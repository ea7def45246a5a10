/*
 * Provides an AppStateClient whose load and update calls each throw NotImplementedException
 * carrying the message given at construction.
 */
namespace GooglePlayGames.Native
{
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;

    internal class UnsupportedAppStateClient : AppStateClient
    {
        private readonly string mMessage;

        internal UnsupportedAppStateClient(string message)
        {
            // CheckNotNull rejects a null message before it is stored.
            mMessage = Misc.CheckNotNull<string>(message);
        }

        public void LoadState(int slot, OnStateLoadedListener listener)
        {
            throw new System.NotImplementedException(mMessage);
        }

        public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
        {
            throw new System.NotImplementedException(mMessage);
        }
    }
}
