/*
 * Player keeps one shared instance, created by GetPlayer on first use, whose fields are read and
 * written only through paired get and set methods. Most setters store the value exactly as given.
 * A few change it first: SetCoin caps at 9999, SetAcquisitionNumber caps each count at 99, and
 * SetRiverSeed and SetEnemyRandSeed add to the current seed and then wrap or redraw it. Nothing in
 * this class saves or loads data, so every field holds its constructor default or its C# zero
 * value until a caller sets it.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;
using System;

namespace EvvaRio
{
	/// <summary>
	/// One shared holder of progress, records and per-session state; GetPlayer creates it on first
	/// use.
	/// </summary>
	public class Player
	{

		//クラスのインスタンス
		static Player mySelf;

		//プレイヤーのステータス
		int	  personalBest;

		/// <summary>
		/// Kept at most 9999 by SetCoin; negative values pass through.
		/// </summary>
		int	  coin; 		

		/// <summary>
		/// Items, their counts and new item ids are held as separate lists, each with its own
		/// getter and setter.
		/// </summary>
		List<int> acquisitionItem;
		List<int> acquisitionNumber;
		List<int> newItemsID;

		int	  collectionCategoryID;
		int	  playerCharacterID;

		//記録のデータ
		int totalScore;
		int totalCoin;
		int playCount;
		int dieTypeArrow;
		int dieTypeSlash;
		int dieTypeFlame;
		int dieTypeThunder;
		int dieTypeRiver;
		int dieTypeFlowed;
		int dieTypeDeadLine;
		int dieTypeWind;
		int openChestCount;
		/// <summary>
		/// The list setters store the caller's list itself, so later changes by the caller show up
		/// here too.
		/// </summary>
		List<int> openAchievementID;
		
		/// <summary>
		/// Flags the constructor does not set start as false.
		/// </summary>
		bool isSoundPlay;
		bool isTablet;
		bool isFirstUnityAds;
		bool isFirstPlay;
		bool canPushNotification;
		bool wasLogin;
		bool isEndReview;

		/// <summary>
		/// lastTimeReview is never set in the constructor, so it starts as default(DateTime), the
		/// same value as new DateTime() in the other time fields.
		/// </summary>
		DateTime lastTimeGift;
		int lastOpenCharacter;
		int countLaterPush;
		DateTime lastTimeReview;

		/// <summary>
		/// Per-session values; score, itemGetCount and viewCharacterID start at 0, and soundVolume
		/// starts at 0 until SetSoundVolume runs.
		/// </summary>
		int        			score;
		int					itemGetCount;
		int					viewCharacterID;
		float      			soundVolume;

		//初期状態フラグ
		bool isInitialStartUp;

		//川環境
		int riverSeed;
		List<bool> wasRelease;

		//実績解除したかどうか
		bool canAchieve;
		/// <summary>
		/// After SetEnemyRandSeed this is either a fresh draw from 0 to 99 or a sum of at most 100,
		/// so 100 itself and negative sums can be kept.
		/// </summary>
		int enemyRandSeed;

		bool isNewRecord;

		int characterSelectPage;
		int beforeRiverID;

		DateTime lastTimeImobile;
		DateTime lastTimeUnityAds;

		/// <summary>
		/// isGetLastTime starts true and isGetLastTimeGift starts false.
		/// </summary>
		bool isGetLastTime;
		bool isGetLastTimeGift;

		bool isMenuTutorial;

		bool isGetCharacter;

		int temPlayCount;

		string formerSceneName;

		/// <summary>
		/// Every list starts empty, so the list getters return non-null lists until a setter stores
		/// null.
		/// </summary>
		public Player ()
		{
			acquisitionItem = new List<int>();
			acquisitionNumber = new List<int>();
			openAchievementID = new List<int>();
			newItemsID = new List<int>();
			wasRelease = new List<bool>();
			isInitialStartUp = true;
			canAchieve = true;
			riverSeed = 0;
			// A fresh Random seeded from the clock, used once for the starting enemy seed.
			System.Random random = new System.Random();
			// Starts between 0 and 99.
			enemyRandSeed = random.Next(100);
			isNewRecord = false;
			characterSelectPage = 0;
			beforeRiverID = 0;
			// new DateTime() is DateTime.MinValue, so a time compared against it reads as never
			// set.
			lastTimeImobile = new DateTime();
			lastTimeUnityAds = new DateTime();
			lastTimeGift = new DateTime ();
			isGetLastTime = true;
			isGetLastTimeGift = false;
			isMenuTutorial = false;
			isGetCharacter = false;
			temPlayCount = 0;
			formerSceneName = string.Empty;
		}

		public void Clear ()
		{
		}

		/// <summary>
		/// クラスのインスタンスを提供する処理です.
		/// </summary>
		/// <returns></returns>
		public static Player GetPlayer()
		{
			// The first call builds the object; later calls return that same object, so all
			// callers share one state.
			if (mySelf == null)
			{
				mySelf = new Player ();
			}
			return mySelf;
		}
		
		public int GetPersonalBest()
		{
			return personalBest;
		}
		
		public void SetPersonalBest( int best )
		{
			this.personalBest = best;
		}

		public int GetCoin ()
		{
			return coin;
		}
		
		/// <summary>
		/// Example: coin 9990 plus 20 is passed as 10010 and stored as 9999.
		/// </summary>
		public void SetCoin( int coin )
		{
			this.coin = coin;
			
			// Anything over 9999 is clamped, so added coins past the cap are dropped.
			if(this.coin>9999){
				this.coin = 9999;
			}
		}

		/// <summary>
		/// Returns the stored list itself, so changes made through it change the player's data
		/// directly.
		/// </summary>
		public List<int> GetAcquisitionItem ()
		{
			return acquisitionItem;
		}

		public void SetAcquisitionItem( List<int> item )
		{
			// Stores the caller's list, not a copy.
			this.acquisitionItem = item;
		}

		public List<int> GetAcquisitionNumber ()
		{
			return acquisitionNumber;
		}

		/// <summary>
		/// A null list throws at number.Count before anything is stored.
		/// </summary>
		public void SetAcquisitionNumber( List<int> number )
		{
			// The given list is changed in place, each count capped at 99, before being stored.
			for (int i=0; i<number.Count; i++)
			{
				if(number[i]>99)
				{
					// Example: counts [5, 120, 99] become [5, 99, 99] in the caller's list as
					// well.
					number[i] = 99;
				}
			}
			this.acquisitionNumber = number;
		}

		public int GetCategoryID()
		{
			return collectionCategoryID;
		}
		
		public void SetCategoryID( int id )
		{
			this.collectionCategoryID = id;
		}

		public int GetCharacterID()
		{
			return playerCharacterID;
		}
		
		public void SetCharacterID( int id )
		{
			this.playerCharacterID = id;
		}

		public int GetViewCharacterID()
		{
			return viewCharacterID;
		}
		
		public void SetViewCharacterID( int id )
		{
			this.viewCharacterID = id;
		}

		public int GetScore()
		{
			return score;
		}
		
		public void SetScore( int score )
		{
			this.score = score;
		}

		public int GetTotalScore()
		{
			return totalScore;
		}
		
		public void SetTotalScore( int score )
		{
			this.totalScore = score;
		}
		
		public int GetTotalCoin()
		{
			return totalCoin;
		}
		
		public void SetTotalCoin( int coin )
		{
			this.totalCoin = coin;
		}
		
		public int GetPlayCount()
		{
			return this.playCount;
		}
		
		public void SetPlayCount( int count )
		{
			this.playCount = count;
		}
		
		public int GetDieTypeArrow()
		{
			return this.dieTypeArrow;
		}
		
		public void SetDieTypeArrow( int count )
		{
			this.dieTypeArrow = count;
		}
		
		public int GetDieTypeSlash()
		{
			return this.dieTypeSlash;
		}
		
		public void SetDieTypeSlash( int count )
		{
			this.dieTypeSlash = count;
		}
		
		public int GetDieTypeFlame()
		{
			return this.dieTypeFlame;
		}
		
		public void SetDieTypeFlame( int count )
		{
			this.dieTypeFlame = count;
		}
		
		public int GetDieTypeThunder()
		{
			return this.dieTypeThunder;
		}
		
		public void SetDieTypeThunder( int count )
		{
			this.dieTypeThunder = count;
		}

		public int GetDieTypeRiver()
		{
			return this.dieTypeRiver;
		}
		
		public void SetDieTypeRiver( int count )
		{
			this.dieTypeRiver = count;
		}

		public int GetDieTypeFlowed()
		{
			return this.dieTypeFlowed;
		}
		
		public void SetDieTypeFlowed( int count )
		{
			this.dieTypeFlowed = count;
		}

		public int GetDieTypeDeadLine()
		{
			return this.dieTypeDeadLine;
		}
		
		public void SetDieTypeDeadLine( int count )
		{
			this.dieTypeDeadLine = count;
		}

		public int GetDieTypeWind()
		{
			return this.dieTypeWind;
		}
		
		public void SetDieTypeWind( int count )
		{
			this.dieTypeWind = count;
		}

		public int GetOpenChestCount()
		{
			return this.openChestCount;
		}
		
		public void SetOpenChestCount( int count )
		{
			this.openChestCount = count;
		}

		public int GetItemGetCount()
		{
			return this.itemGetCount;
		}

		public void SetItemGetCount( int count )
		{
			this.itemGetCount = count;
		}

		public List<int> GetOpenAchievementID()
		{
			return this.openAchievementID;
		}
		
		public void SetOpenAchievementID( List<int> list )
		{
			// A later change to the passed list also changes what GetOpenAchievementID returns.
			this.openAchievementID = list;
		}

		public bool GetIsSoundPlay()
		{
			return isSoundPlay;
		}
		
		public void SetIsSoundPlay( bool isFlag )
		{
			this.isSoundPlay = isFlag;
		}

		public float GetSoundVolume(){
			// Returns 0 until a volume has been set.
			return soundVolume;
		}
		
		/// <summary>
		/// A call with no argument sets the volume to 0.
		/// </summary>
		public void SetSoundVolume( float volume = 0  )
		{
			this.soundVolume = volume;
		}

		public bool GetIsInitialStartUp()
		{
			return isInitialStartUp;
		}
		
		public void SetIsInitialStartUp( bool isInitial )
		{
			this.isInitialStartUp = isInitial;
		}

		public bool GetIsTablet()
		{
			return isTablet;
		}
		
		public void SetIsTablet( bool isTablet )
		{
			this.isTablet = isTablet;
		}
		
		public int GetRiverSeed()
		{
			return riverSeed;
		}
		
		public void SetRiverSeed( int seed )
		{
			// Adds to the seed rather than replacing it. Example: seed 95, add 5 gives 100, which
			// reaches 99 and wraps to 0; it does not carry over the remainder.
			this.riverSeed += seed;
			// The wrap check runs after the add, so a seed of 98 plus 1 gives 99 and is reset to
			// 0.
			if (riverSeed >= 99)
			{
				riverSeed = 0;
			}
			
		}
		
		public List<bool> GetWasRelease()
		{
			return this.wasRelease;
		}
		
		public void SetWasRelease( List<bool> release )
		{
			// Stores the caller's list, so GetWasRelease returns that same object.
			this.wasRelease = release;
		}

		public bool GetCanAchieve()
		{
			return this.canAchieve;
		}
		
		public void SetCanAchieve( bool achieve )
		{
			this.canAchieve = achieve;
		}

		public int GetEnemyRandSeed()
		{
			return this.enemyRandSeed;
		}
		
		/// <summary>
		/// Example: at 95, adding 5 gives 100 and is kept; adding 10 gives 105 and is redrawn;
		/// adding 0 always redraws.
		/// </summary>
		public void SetEnemyRandSeed( int seed )
		{
			// Also adds. Going past 100 or passing 0 draws a new random value from 0 to 99;
			// exactly 100 is kept.
			this.enemyRandSeed += seed;
			if (this.enemyRandSeed>100 || seed == 0)
			{
				// A fresh Random per call is seeded from the clock, so calls close together can
				// get the same value.
				System.Random random = new System.Random();
				// The redraw replaces the sum entirely, so nothing of the earlier seed carries
				// over.
				this.enemyRandSeed = random.Next(100);
			}
		}

		public bool GetIsNewRecord()
		{
			return this.isNewRecord;
		}
		
		public void SetIsNewRecord( bool isNew )
		{
			// Starts false in the constructor; nothing in this class sets it back after a run.
			this.isNewRecord = isNew;
		}

		public int GetPage()
		{
			return this.characterSelectPage;
		}
		
		public void SetPage( int page )
		{
			// Starts at 0; no range check against the number of pages.
			this.characterSelectPage = page;
		}

		public int GetBeforeID()
		{
			return this.beforeRiverID;
		}
		
		public void SetBeforeID( int id )
		{
			// Starts at 0 and is stored as given.
			this.beforeRiverID = id;
		}

		public DateTime GetLastTimeImobile()
		{
			return this.lastTimeImobile;
		}
		
		public void SetLastTimeImobile( DateTime time )
		{
			this.lastTimeImobile = time;
		}
		
		public DateTime GetLastTimeUnityAds()
		{
			return this.lastTimeUnityAds;
		}
		
		public void SetLastTimeUnityAds( DateTime time )
		{
			this.lastTimeUnityAds = time;
		}

		public bool GetIsGetLastTime()
		{
			return this.isGetLastTime;
		}
		
		public void SetIsGetLastTime( bool isGet )
		{
			// Starts true, unlike isGetLastTimeGift.
			this.isGetLastTime = isGet;
		}

		public bool GetIsFirstUnityAds()
		{
			return this.isFirstUnityAds;
		}
		
		public void SetIsFirstUnityAds( bool isFirst )
		{
			this.isFirstUnityAds = isFirst;
		}

		public bool GetIsFirstPlay()
		{
			return this.isFirstPlay;
		}
		
		public void SetIsFirstPlay( bool isFirst )
		{
			this.isFirstPlay = isFirst;
		}

		public bool GetIsMenuTutorial()
		{
			return this.isMenuTutorial;
		}
		
		public void SetIsMenuTutorial( bool isTutorial )
		{
			this.isMenuTutorial = isTutorial;
		}
		
		public List<int> GetNewItemsID()
		{
			return this.newItemsID;
		}
		
		public void SetNewItemsID( List<int> newItems )
		{
			// Stores the caller's list itself.
			this.newItemsID = newItems;
		}

		public bool GetCanPushNotification()
		{
			return this.canPushNotification;
		}
		
		public void SetCanPushNotification( bool canPush )
		{
			this.canPushNotification = canPush;
		}
		
		public DateTime GetLastTimeGift()
		{
			return this.lastTimeGift;
		}
		
		public void SetLastTimeGift( DateTime time )
		{
			this.lastTimeGift = time;
		}
		
		public bool GetIsGetLastTimeGift()
		{
			return this.isGetLastTimeGift;
		}
		
		public void SetIsGetLastTimeGift( bool isGet )
		{
			this.isGetLastTimeGift = isGet;
		}

		public int GetLastOpenCharacter()
		{
			return this.lastOpenCharacter;
		}
		
		public void SetLastOpenCharacter( int id )
		{
			// Defaults to 0 until a caller sets it.
			this.lastOpenCharacter = id;
		}

		public bool GetIsGetCharacter()
		{
			return this.isGetCharacter;
		}
		
		public void SetIsGetCharacter( bool isGet )
		{
			this.isGetCharacter = isGet;
		}

		public bool GetWasLogin()
		{
			return this.wasLogin;
		}
		
		public void SetWasLogin( bool login )
		{
			this.wasLogin = login;
		}

		public int GetTemPlayCount()
		{
			return this.temPlayCount;
		}
		
		public void SetTemPlayCount( int count )
		{
			// Starts at 0 in the constructor; stored as given with no bound.
			this.temPlayCount = count;
		}

		public bool GetIsEndReview()
		{
			return this.isEndReview;
		}
		
		public void SetIsEndReview( bool isEnd )
		{
			this.isEndReview = isEnd;
		}
		
		public int GetCountLaterPush()
		{
			return this.countLaterPush;
		}
		
		public void SetCountLaterPush( int count )
		{
			// Starts at 0 and is stored as given with no bound.
			this.countLaterPush = count;
		}
		
		public DateTime GetLastTimeReview()
		{
			return this.lastTimeReview;
		}
		
		public void SetLastTimeReview( DateTime time )
		{
			this.lastTimeReview = time;
		}

		public string GetFormerSceneName()
		{
			// Starts as string.Empty rather than null, so callers can read it before any scene
			// name is stored.
			return this.formerSceneName;
		}
		
		public void SetFormerSceneName( string name )
		{
			this.formerSceneName = name;
		}
	}
}
