// Stand-in for the ad service (UnityEngine.Advertisements). No ad is shown: Show reports the ad
// as finished to the caller's resultCallback at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool allowPrecache;
		public static bool isInitialized { get; private set; }

		public static void Initialize( string gameId, bool testMode ) { isInitialized = true; }
		public static bool isReady() { return isInitialized; }
		public static void Show( string zoneId, ShowOptions options )
		{
			Debug.Log( "Advertisement: an ad would be shown here" );
			if( options != null && options.resultCallback != null ) options.resultCallback( ShowResult.Finished );
		}
	}
}
