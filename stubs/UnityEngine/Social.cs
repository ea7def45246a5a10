// Stand-in for the Unity engine (UnityEngine.SocialPlatforms): the social platform interface that a
// platform such as the Play Games stand-in fills, and the Social front that calls the active one.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate( Action<bool> callback );
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore( long score, string board, Action<bool> callback );
		void ReportProgress( string achievementID, double progress, Action<bool> callback );
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		/// <summary>The platform in use; none until one is activated.</summary>
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active != null ? Active.localUser : null; } }
		public static void ReportScore( long score, string board, Action<bool> callback )
		{
			if( Active == null ) { callback( false ); return; }
			Active.ReportScore( score, board, callback );
		}
		public static void ReportProgress( string id, double progress, Action<bool> callback )
		{
			if( Active == null ) { callback( false ); return; }
			Active.ReportProgress( id, progress, callback );
		}
		public static void ShowAchievementsUI() { if( Active != null ) Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { if( Active != null ) Active.ShowLeaderboardUI(); }
	}
}
