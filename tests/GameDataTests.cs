/*
 * Checks the shipped data tables and the save file against what the code expects. The first test
 * updates the XML files and then reads categories, items and strings from them. The second test
 * writes values on the shared Player, saves through GameData, changes them and loads them back,
 * which shows that GameData reads and writes that same Player object. It then resets to
 * first-launch values.
 */
using EvvaRio;
using UnityEngine;
using Xunit;

/// <summary>The shipped tables as the game reads them, and the save across a restart.</summary>
public class GameDataTests : EngineTest
{
	[Fact]
	public void ShippedTablesAgreeWithTheCode()
	{
		// Runs first, so the category, item and string lookups below read the updated tables.
		new XMLFiles().UpdateXmlFiles();

		var categories = ItemCategory.GetItemCategoryList();
		// A category's ID must equal its list position: the entry at index 0 has ID 0, the one at
		// index 1 has ID 1, and so on.
		for( int i = 0; i < categories.Count; i++ ) Assert.Equal( i, categories[ i ].ID );
		Assert.Equal( Common.playerCharacterCategoryName, ItemCategory.GetItemCategory( 1 ).Category );
		Assert.NotNull( Item.GetItem( 2101 ) );
		// The first character that GameData grants must be in category 1, the player-character
		// category checked just above.
		Assert.Equal( 1, Item.GetItem( new GameObject( "save" ).AddComponent<GameData>().FirstCharacterID ).CategoryID );
		Assert.NotEmpty( GameString.GetString( "Tweet_Hashtag" ) );
		// An unknown key gives an empty string rather than null or an exception.
		Assert.Equal( string.Empty, GameString.GetString( "no such key" ) );
	}

	[Fact]
	public void SaveSurvivesARestartAndResetGoesBackToFirstLaunch()
	{
		GameData data = new GameObject( "save" ).AddComponent<GameData>();
		Player player = Player.GetPlayer();
		// Reset puts the shared player into first-launch state: first play, sound on at full
		// volume, and the first character owned.
		data.Reset();
		Assert.True( player.GetIsFirstPlay() );
		Assert.True( player.GetIsSoundPlay() );
		Assert.Equal( 1.0f, player.GetSoundVolume() );
		Assert.Contains( data.FirstCharacterID, player.GetAcquisitionItem() );

		player.SetCoin( 120 );
		player.SetIsTablet( true );
		player.SetLastTimeReview( new System.DateTime( 2026, 1, 2, 3, 4, 5 ) );
		// The acquisition lists run in parallel, so count 3 sits at the same index as item 2101,
		// and the load check reads it back by that index.
		player.GetAcquisitionItem().Add( 2101 );
		player.GetAcquisitionNumber().Add( 3 );
		player.SetViewCharacterID( 1102 );
		data.Save();

		// These values change after the save, so each assertion after Load proves the value came
		// from the file.
		player.SetCoin( 0 );
		player.SetIsTablet( false );
		player.SetViewCharacterID( 1103 );
		data.Load();
		Assert.Equal( 120, player.GetCoin() );
		Assert.True( player.GetIsTablet() );
		Assert.Equal( new System.DateTime( 2026, 1, 2, 3, 4, 5 ), player.GetLastTimeReview() );
		Assert.Equal( 3, player.GetAcquisitionNumber()[ player.GetAcquisitionItem().IndexOf( 2101 ) ] );
		// A value of the session only is not read back.
		Assert.Equal( 1103, player.GetViewCharacterID() );

		// Reset also clears what was bought, so the coins go back to 0 and item 2101 is no longer
		// owned.
		data.Reset();
		Assert.Equal( 0, player.GetCoin() );
		Assert.DoesNotContain( 2101, player.GetAcquisitionItem() );
	}
}
