using System.Linq;
using EvvaRio;
using UnityEngine;
using Xunit;

/// <summary>The run in Title, played with taps and swipes.</summary>
public class RunTests : PlayTest
{
	[Fact]
	public void TapStartsTheRunAndSwipesMoveCellByCell()
	{
		Boot();
		Assert.False( Hero.GetIsActive() );
		Forward();
		Assert.True( Hero.GetIsActive() );
		Assert.Equal( new Vector3( 0, 0, 1 ), Hero.transform.position );
		Right();
		Assert.Equal( new Vector3( 1, 0, 1 ), Hero.transform.position );
		Left(); Backward();
		Assert.Equal( Vector3.zero, Hero.transform.position );
		Assert.Equal( 1, Run.GetScore() );

		// A tree pushes the player back.
		Right(); Right(); Right(); Forward();
		Assert.Equal( new Vector3( 3, 0, 0 ), Hero.transform.position );

		// The course is built ten rows ahead with everything the table names.
		string[] floors = Floors();
		foreach( string part in new[] { "River(Clone)", "Wood(Clone)", "Lotus(Clone)", "Coin(Clone)", "ItemObject(Clone)", "Chest(Clone)", "Tree(Clone)", "Bowman(Clone)", "Swordsman(Clone)", "Wind(Clone)", "RangeMagician(Clone)" } )
		{
			Assert.Contains( part, floors );
		}
		Assert.Contains( "Floor(Clone)", floors );

		// A move that ends off the grid at negative x snaps to the nearest cell.
		Hero.transform.position = new Vector3( -0.2f, 0, 0 );
		Left();
		Assert.Equal( -1f, Hero.transform.position.x, 3 );
	}

	[Fact]
	public void CoinsAddTheirPriceCountUpAndAreSaved()
	{
		Boot();
		foreach( CoinController coin in Object.FindObjectsOfType<CoinController>().Where( c => c.transform.position.z > 2 ) )
		{
			int price = coin.GetCoin();
			Assert.InRange( price, 2, Common.maxCoinPrice );
			string kind = price <= coin.copperRange ? "Copper(Clone)" : price <= coin.silverRange ? "Silver(Clone)" : "Gold(Clone)";
			Assert.NotNull( coin.transform.Find( kind ) );
		}
		// The two coins of row 2, the second picked while the first still counts up.
		Forward(); Right(); Left(); Left();
		int got = Data.GetCoin();
		Assert.InRange( got, 4, Common.maxCoinPrice * 2 );
		Frames( 150 );
		Assert.Equal( got.ToString(), Text( "CoinText" ) );

		// Into the water with no log: the run ends and the coins are saved.
		Left(); Forward();
		Frames( 60 );
		GameData.GetInstance().Load();
		Assert.Equal( got, Data.GetCoin() );
		Assert.Equal( 1, Data.GetDieTypeRiver() );
	}

	[Fact]
	public void CoinsAppearAtTheCourseIncidence()
	{
		Boot();
		GameObject.Find( "Floors" ).GetComponent<CreateMap>().coinIncidence = 0;
		Forward(); Forward(); Forward(); Forward();
		Assert.Contains( Object.FindObjectsOfType<CoinController>(), c => c.transform.position.z == 8 );
		Assert.DoesNotContain( Object.FindObjectsOfType<CoinController>(), c => c.transform.position.z > 10 );
	}

	[Fact]
	public void CoinDisplayStopsAt9999()
	{
		Boot();
		Data.SetCoin( 9998 );
		GameData.GetInstance().Save();
		Program.Click( "Debug" ); Program.Click( "Reload" ); Frames( 60 );
		Forward(); Right();
		Frames( 90 );
		Assert.Equal( "9999", Text( "CoinText" ) );
	}

	[Fact]
	public void AnItemOnTheCourseIsCollectedWithItsEffect()
	{
		Boot();
		Forward(); Forward(); Forward();
		int id = Assert.Single( Run.GetRunItems() );
		Assert.Contains( id, Data.GetAcquisitionItem() );
		Assert.NotNull( Hero.transform.Find( "ItemEffect(Clone)" ) );
	}

	[Fact]
	public void AChestNeedsAKeyAndGivesItsItem()
	{
		Boot();
		// A chest whose items all need a longer run still gives one (a draw that never ends fails
		// here instead of hanging the run).
		new TableDataManager().ReplaceData( "chest", "<xml><Element><ID>4</ID><ItemID>1103</ItemID><Rate>1</Rate></Element></xml>" );
		Click( "Debug" ); Click( "Reload" );
		Assert.True( System.Threading.Tasks.Task.Run( () => Frames( 60 ) ).Wait( 10000 ) );
		Forward(); Forward(); Right(); Forward();
		Right();
		Assert.Equal( new Vector3( 1, 0, 3 ), Hero.transform.position );
		ChestController chest = Object.FindObjectOfType<ChestController>();
		Assert.False( chest.GetIsOpen() );

		Click( "Debug" ); Click( "AddKey" );
		Assert.Equal( 10, Run.GetKeyNumber() );
		Right();
		Assert.Equal( 9, Run.GetKeyNumber() );
		Assert.Equal( new Vector3( 1, 0, 3 ), Hero.transform.position );
		Frames( 30 );
		Assert.True( chest.GetIsOpen() );
		Right();
		int id = Assert.Single( Run.GetRunItems() );
		Assert.Equal( 1, Data.GetOpenChestCount() );
		Assert.Contains( id, Data.GetAcquisitionItem() );
		if( Item.GetItem( id ).CategoryID == 1 ) Assert.Equal( id, Data.GetLastOpenCharacter() );
	}

	/// <summary>Each hazard reached in play ends the run with its own death, counted and saved.</summary>
	[Theory]
	[InlineData( "F,R,R,F", 2, 0 )]
	[InlineData( "F", 8, 300 )]
	[InlineData( "F,F,F,F", 6, 90 )]
	[InlineData( "F,F,F,F,F,R,R,F", 5, 120 )]
	[InlineData( "F,F,F,F,F,F,R,F", 9, 0 )]
	[InlineData( "F,F,F,F,F,F,F,F,F", 4, 150 )]
	[InlineData( "F,F,F,F,F,F,F,F,F,F,R,R,R", 7, 200 )]
	[InlineData( "F,F,F,F,F,F,F,F,F,F,F,F", 3, 200 )]
	public void EachHazardEndsTheRunWithItsDeath( string moves, int death, int wait )
	{
		Boot();
		foreach( string move in moves.Split( ',' ) )
		{
			if( move == "F" ) Forward(); else Right();
		}
		Frames( wait + 60 );
		Assert.False( Hero.GetIsActive() );
		Assert.Equal( death, Hero.GetDeathTypeID() );
		Assert.NotNull( MenuManager.GetMenu<Menu_Result>( "Menu_Result" ) );
		GameData.GetInstance().Load();
		int[] counts = { 0, 0, Data.GetDieTypeRiver(), Data.GetDieTypeFlame(), Data.GetDieTypeThunder(), Data.GetDieTypeSlash(),
			Data.GetDieTypeArrow(), Data.GetDieTypeFlowed(), Data.GetDieTypeDeadLine(), Data.GetDieTypeWind() };
		Assert.Equal( 1, counts[ death ] );
		Assert.Equal( 1, counts.Sum() );
	}

	[Fact]
	public void PauseStopsTheRunAndItsEnemiesUntilClosed()
	{
		Boot();
		Forward(); Forward(); Forward(); Forward();
		Click( "Pause" );
		Assert.True( Run.GetIsPause() );
		Assert.Equal( 0f, Time.timeScale );
		Frames( 200 );
		Forward();
		Assert.True( Hero.GetIsActive() );
		Assert.Equal( 4f, Hero.transform.position.z, 3 );
		Click( "Back" );
		Assert.False( Run.GetIsPause() );
		Frames( 150 );
		Assert.Equal( 6, Hero.GetDeathTypeID() );
	}

	[Fact]
	public void ResultSavesTheRecordsReportsAndListsTheItems()
	{
		Boot();
		Go( "Start", "CharacterSelect" ); Go( "Record" ); Go( "Back" );
		GooglePlayGames.PlayGamesPlatform games = GooglePlayGames.PlayGamesPlatform.Instance;
		games.AchievementSteps.Clear();
		PlayToTheResult();
		Assert.Equal( "4", Text( "Score" ) );
		GameData.GetInstance().Load();
		Assert.Equal( 4, Data.GetPersonalBest() );
		Assert.True( Data.GetIsNewRecord() );
		Assert.Equal( 1, Data.GetPlayCount() );
		Assert.True( Data.GetIsFirstPlay() );
		Assert.Equal( 4, games.Scores[ Common.googlePlayGameRankingID ] );
		// Steps are the whole percent of the records: best 4 of 100, 1 play of 10, 4 of 1000 m.
		Assert.Equal( 4, games.AchievementSteps[ "ACHIEVEMENT_RUN_100" ] );
		Assert.Equal( 10, games.AchievementSteps[ "ACHIEVEMENT_PLAY_10" ] );
		Assert.Equal( 0, games.AchievementSteps[ "ACHIEVEMENT_TOTAL_1000" ] );

		int id = Run.GetRunItems()[ 0 ];
		Click( "Icon_" + id );
		Assert.Equal( Item.GetItem( id ).Detail, Text( "Detail" ) );
		Go( "Start", "Title" );
		Assert.Equal( "Title", Application.loadedLevelName );
		Assert.False( Hero.GetIsActive() );

		// A second run of the same length adds a play, not another best.
		PlayToTheResult();
		Assert.Equal( 4, games.AchievementSteps[ "ACHIEVEMENT_RUN_100" ] );
		Assert.Equal( 20, games.AchievementSteps[ "ACHIEVEMENT_PLAY_10" ] );
		Assert.False( Data.GetIsFirstPlay() );
	}
}
