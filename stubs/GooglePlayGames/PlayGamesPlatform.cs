// Stand-in for the Play Games sign-in service and its plugin types. Sign-in succeeds locally;
// scores and achievement steps are kept in memory and printed. No server is reached.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public string userName { get { return authenticated ? "Player" : string.Empty; } }
			/// <summary>
			/// Sign-in always succeeds at once in this stub. The real plugin reaches the Play Games
			/// service and can fail or call back later.
			/// </summary>
			public void Authenticate( Action<bool> callback )
			{
				authenticated = true;
				callback( true );
			}
		}

		public static PlayGamesPlatform Instance { get; private set; }
		/// <summary>Best score reported for each leaderboard, and steps for each achievement.</summary>
		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		public readonly Dictionary<string, int> AchievementSteps = new Dictionary<string, int>();
		readonly LocalUser mUser = new LocalUser();

		public static PlayGamesPlatform Activate()
		{
			if( Instance == null ) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return mUser; } }

		public void ReportScore( long score, string board, Action<bool> callback )
		{
			long best;
			if( !Scores.TryGetValue( board, out best ) || score > best ) Scores[ board ] = score;
			Debug.Log( "PlayGames: score " + score + " reported to " + board );
			callback( mUser.authenticated );
		}

		/// <summary>
		/// The id and progress are ignored and nothing is stored here. Only the callback runs, with
		/// the sign-in state.
		/// </summary>
		public void ReportProgress( string id, double progress, Action<bool> callback ) { callback( mUser.authenticated ); }

		public void IncrementAchievement( string id, int steps, Action<bool> callback )
		{
			int now;
			AchievementSteps.TryGetValue( id, out now );
			AchievementSteps[ id ] = now + steps;
			Debug.Log( "PlayGames: achievement " + id + " +" + steps );
			callback( mUser.authenticated );
		}

		public void ShowAchievementsUI() { Debug.Log( "PlayGames: achievements shown" ); }
		public void ShowLeaderboardUI() { ShowLeaderboardUI( null ); }
		public void ShowLeaderboardUI( string board ) { Debug.Log( "PlayGames: leaderboard shown " + board ); }
	}
}

namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener {}

	public interface AppStateClient
	{
		void LoadState( int slot, OnStateLoadedListener listener );
		void UpdateState( int slot, byte[] data, OnStateLoadedListener listener );
	}
}

namespace GooglePlayGames.OurUtils
{
	public static class Misc
	{
		public static T CheckNotNull<T>( T value )
		{
			if( value == null ) throw new ArgumentNullException();
			return value;
		}
	}
}
