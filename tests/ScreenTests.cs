/*
 * Drives each menu scene from a fresh Boot through PlayTest's helpers, clicking buttons by name
 * and checking shown text, the loaded scene and the player's state. Many tests call
 * GameData.GetInstance().Load() after acting, so a value asserted after that call must have
 * reached the save file. Table edits through TableDataManager and the Debug menu's AddCoin,
 * AddAllChara, AddKey, Clear and Reload buttons set up states that plain play would take long to
 * reach.
 */
using System.IO;
using System.Linq;
using EvvaRio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scenes, reached from Title with clicks and taps.</summary>
public class ScreenTests : PlayTest
{
	[Fact]
	public void CharacterSelectPagesWrapAndOpensOwnedCharacters()
	{
		Boot();
		// Marking 1101 as new is what makes the New badge show on the first page.
		Data.GetNewItemsID().Add( 1101 );
		Go( "Start", "CharacterSelect" );
		Assert.Equal( "1/2", Text( "Page" ) );
		Assert.True( Shown( "New" ) );
		// BackPage on the first page wraps to the last, so 1/2 becomes 2/2.
		Click( "BackPage" );
		Assert.Equal( "2/2", Text( "Page" ) );
		Assert.Equal( "Question", GameObject.Find( "Icon" ).GetComponent<Image>().sprite.name );
		// This icon shows the Question sprite, and clicking it keeps the player in CharacterSelect
		// instead of opening the view.
		Click( "CharacterIcon(Clone)", "1" );
		Assert.Equal( "CharacterSelect", Application.loadedLevelName );
		Click( "NextPage" );
		Assert.Equal( "1/2", Text( "Page" ) );
		// Leaving from page 2 and coming back shows page 1 again, so the page is not kept across
		// visits.
		Click( "BackPage" ); Go( "Back" ); Go( "Start", "CharacterSelect" );
		Assert.Equal( "1/2", Text( "Page" ) );
		// The first icon on page 1 opens the view, and its character 1101 becomes the view
		// character.
		Go( "CharacterIcon(Clone)", "1" );
		Assert.Equal( "CharacterView", Application.loadedLevelName );
		Assert.Equal( 1101, Data.GetViewCharacterID() );
	}

	[Fact]
	public void CharacterViewTurnsJumpsAndSelects()
	{
		Boot();
		// AddAllChara followed by Reload makes every character owned before the scene opens, so
		// icon 2 opens 1102.
		Click( "Debug" ); Click( "AddAllChara" ); Click( "Reload" ); Frames( 60 );
		Go( "Start", "CharacterSelect" ); Go( "CharacterIcon(Clone)", "2" );
		Assert.Equal( "クロウサ", Text( "Name" ) );
		Assert.Equal( Item.GetItem( 1102 ).Detail, Text( "Detail" ) );
		// A sideways swipe turns the model off its zero heading, and the following tap makes it
		// play its sound.
		Program.Swipe( 200, 100, 300, 100 );
		Assert.NotEqual( 0f, Hero.transform.eulerAngles.y );
		Program.Tap( 270, 480 );
		Frames( 15 );
		Assert.True( Hero.GetComponent<AudioSource>().isPlaying );
		Go( "Back" );
		Assert.Equal( "CharacterSelect", Application.loadedLevelName );
		Go( "CharacterIcon(Clone)", "2" );
		// Decision stores the viewed character as the one played and returns to Title, and the
		// reload shows that choice was saved.
		Click( "Decision" ); Frames( 90 );
		Assert.Equal( "Title", Application.loadedLevelName );
		GameData.GetInstance().Load();
		Assert.Equal( 1102, Data.GetCharacterID() );
	}

	[Fact]
	public void CollectionShowsRatesAndOwnedItemDetails()
	{
		Boot();
		Data.GetNewItemsID().Add( 1101 );
		Go( "Start", "Collection" );
		Assert.Equal( "16.7%", Text( "Rate" ) );
		Assert.Contains( "33.3%", Object.FindObjectsOfType<CategoryButton>().Select( b => b.percentageText.text ) );
		Go( "CategoryButton(Clone)", "2" );
		Assert.Equal( "キャラクター", Text( "Category" ) );
		Assert.Equal( "1/2", Text( "Page" ) );
		Assert.True( Shown( "New" ) );
		Click( "ItemIcon(Clone)", "1" );
		Assert.Equal( Item.GetItem( 1101 ).Detail, Text( "Detail" ) );
		// NextPage while the detail dialog is open leaves the shown detail unchanged.
		Click( "NextPage" );
		Assert.Equal( Item.GetItem( 1101 ).Detail, Text( "Detail" ) );
		Click( "Close" );
		Assert.False( Shown( "Dialog" ) );
		// Viewing 1101's detail clears its new mark, and the reload shows the cleared list was
		// saved.
		GameData.GetInstance().Load();
		Assert.DoesNotContain( 1101, Data.GetNewItemsID() );

		// A category's items are those of its ID, wherever it stands in the list.
		new TableDataManager().AddData( "itemcategory", "<xml><Element><ID>0</ID><TDM-Control>D</TDM-Control></Element></xml>" );
		// The D row deletes category 0 and so shifts the list. The character category still reads
		// 33.3% because items are matched by category ID, not by list position.
		SceneManager.RequestScene( "Collection" ); Frames( 60 );
		Assert.Equal( "33.3%", Object.FindObjectsOfType<CategoryButton>().Single( b => b.nameText.text == "キャラクター" ).percentageText.text );
	}

	[Fact]
	public void GachaCostsItsPriceAndAddsTheDrawnItem()
	{
		Boot();
		Go( "Start", "Gacha" );
		// On a fresh save a draw can't be paid for: the money still reads 0 and the cover stays
		// over the button.
		Click( "Draw" );
		Assert.Equal( "0", Text( "Money" ) );
		Assert.True( Shown( "ButtonCover" ) );
		Go( "Back" );
		// AddCoin gives 100 coins, and the draw later takes them down to exactly 0, so a draw here
		// costs 100.
		Click( "Debug" ); Click( "AddCoin" ); Click( "Reload" ); Frames( 60 );
		// Rows of rate zero are out of the draw: only 1102 can come.
		new TableDataManager().ReplaceData( "gacha", "<xml>" + string.Concat( Enumerable.Range( 1, 19 ).Select( i =>
			"<Element><ID>" + i + "</ID><ItemID>1001</ItemID><Rate>0</Rate></Element>" ) ) + "<Element><ID>20</ID><ItemID>1102</ItemID><Rate>1</Rate></Element></xml>" );
		// Entering Gacha again reads the replaced table, and the cover is gone because the coins
		// now cover the price.
		Go( "Start", "Gacha" );
		Assert.False( Shown( "ButtonCover" ) );
		int owned = Data.GetAcquisitionItem().Count;
		Click( "Draw" );
		Frames( 60 );
		GameData.GetInstance().Load();
		Assert.Equal( 0, Data.GetCoin() );
		// The drawn item must be new, because the owned count grows by exactly one.
		Assert.Equal( owned + 1, Data.GetAcquisitionItem().Count );
		Assert.Contains( 1102, Data.GetAcquisitionItem() );
		Program.Tap( 270, 480 );
		Assert.True( Shown( "Dialog" ) );
		// If the dialog offers a choice, accepting it sets the newest item as the played character
		// and returns to Title.
		if( Shown( "Select" ) )
		{
			Go( "SelectYes" );
			Assert.Equal( "Title", Application.loadedLevelName );
			Assert.Equal( Data.GetNewItemsID().Last(), Data.GetCharacterID() );
		}
	}

	[Fact]
	public void RecordSignsInFirstAndShowsTheBoards()
	{
		Boot();
		Go( "Start", "Option" );
		// Opening Record from Option signs in first, which the saved login flag records.
		Go( "Record" );
		Assert.Equal( "Record", Application.loadedLevelName );
		Assert.True( Data.GetWasLogin() );
		Click( "Ranking" ); Click( "Achievement" );
		// With a play count of 5, every achievement's progress must stay a percentage between 0
		// and 100.
		Data.SetPlayCount( 5 );
		foreach( Achieve achieve in Achieve.GetAchieveList() )
		{
			Assert.InRange( AchieveController.GetAchieveController().CheckAchieve( achieve ), 0f, 100f );
		}
	}

	[Fact]
	public void OptionSettingsApplyAndAreSaved()
	{
		Boot();
		Go( "Start", "Option" );
		// Mute sets the persistent music source to volume 0 at once, before anything is saved.
		Click( "Mute" );
		Assert.Equal( 0f, GameObject.Find( "EternalObjects" ).GetComponentInChildren<AudioSource>().volume );
		Click( "Sensitivity" );
		Assert.Equal( "現在はタブレットモードです", Text( "Mode" ) );
		Click( "Notification" );
		// The credits hide the option menu, and Back brings it back within the same scene.
		Click( "CreditButton" );
		Assert.False( Shown( "OptionMenu" ) );
		Click( "Back" );
		Assert.True( Shown( "OptionMenu" ) );
		// Leaving through Back saves the mute, tablet and notification settings that the reload
		// then checks.
		Go( "Back" );
		GameData.GetInstance().Load();
		Assert.False( Data.GetIsSoundPlay() );
		Assert.True( Data.GetIsTablet() );
		Assert.True( Data.GetCanPushNotification() );

		// Tablet mode: a short drag is a flick to the side.
		Forward();
		// A 20-pixel drag, from 270 to 290, counts as a flick right in tablet mode and moves the
		// hero one cell to x 1.
		Program.Swipe( 270, 300, 290, 300 );
		Frames( 4 );
		Assert.Equal( new Vector3( 1, 0, 1 ), Hero.transform.position );
	}

	[Fact]
	public void ShareTakesTheShotAndSharesTheScore()
	{
		Boot();
		// A first run of 4 rows is a new record, which the share screen flags.
		PlayToTheResult();
		Go( "Start", "Share" );
		Assert.True( Shown( "NewRecord" ) );
		Click( "ScreenShotButton" );
		Frames( 15 );
		Assert.True( Shown( "View" ) );
		Assert.True( File.Exists( Path.Combine( DataPath, Common.screenshotName ) ) );
		StringWriter output = new StringWriter();
		System.IO.TextWriter console = System.Console.Out;
		System.Console.SetOut( output );
		// Console output is captured while sharing because the shared text, with its 4m score,
		// goes there; the finally restores it even if the click throws.
		try { Click( "YesButton" ); } finally { System.Console.SetOut( console ); }
		Assert.Contains( "4m", output.ToString() );
		Click( "NoButton" );
		Assert.False( Shown( "View" ) );
		// After NoButton closes the view, a second shot opens it again, so the shot can be
		// repeated.
		Click( "ScreenShotButton" );
		Frames( 15 );
		Assert.True( Shown( "View" ) );
	}

	[Fact]
	public void DebugMenuChangesTheSave()
	{
		Boot();
		// AddCoin adds 100; starting from 9950 it stops at the 9999 cap.
		Click( "Debug" ); Click( "AddCoin" );
		Assert.Equal( 100, Data.GetCoin() );
		Data.SetCoin( 9950 ); GameData.GetInstance().Save();
		Click( "AddCoin" );
		Assert.Equal( 9999, Data.GetCoin() );
		// Each AddKey adds 10, so ten clicks would reach 100 but stop at 99.
		for( int i = 0; i < 10; i++ ) Click( "AddKey" );
		Assert.Equal( 99, Run.GetKeyNumber() );
		Click( "AddAllChara" );
		Assert.Equal( Item.GetItemList().Count, Data.GetAcquisitionItem().Count );
		Click( "ColliderOff" );
		Assert.False( Hero.GetComponent<BoxCollider>().enabled );
		Click( "ColliderOn" );
		Assert.True( Hero.GetComponent<BoxCollider>().enabled );
		// Clear brings back the first-launch save and deletes savedata.xml from the data path.
		Click( "Clear" ); Frames( 60 );
		Assert.Equal( 0, Data.GetCoin() );
		Assert.Equal( new[] { GameData.GetInstance().FirstCharacterID }, Data.GetAcquisitionItem() );
		Assert.False( File.Exists( Path.Combine( DataPath, "savedata.xml" ) ) );
	}

	[Fact]
	public void AdBonusAfterTheIntervalAndNotOnTheFirstPlay()
	{
		Boot();
		PlayToTheResult();
		Assert.False( Shown( "AdsButton" ) );
		// Seconds later the interval from the first result is not over.
		Go( "Start", "Title" );
		PlayToTheResult();
		Assert.False( Shown( "AdsButton" ) );
		// The clock passes the interval.
		Data.SetLastTimeUnityAds( System.DateTime.Now.AddHours( -1 ) ); GameData.GetInstance().Save();
		Go( "Start", "Title" );
		PlayToTheResult();
		Assert.True( Shown( "AdsButton" ) );
		int coins = Data.GetCoin();
		Click( "AdsButton" );
		Frames( 20 );
		GameData.GetInstance().Load();
		// Watching the ad adds 100 coins, saved, and hides the button.
		Assert.Equal( coins + 100, Data.GetCoin() );
		Assert.False( Shown( "AdsButton" ) );
		// Once the first ad is watched its icon is hidden, and a later check still shows the button.
		Data.SetLastTimeUnityAds( System.DateTime.Now.AddHours( -1 ) ); GameData.GetInstance().Save();
		Go( "Start", "Title" );
		PlayToTheResult();
		AdvertisingController.GetInstance().CheckUnityAdsTime();
		Assert.True( Shown( "AdsButton" ) && !Shown( "FirstIcon" ) );

		// After a Clear (no time saved) the first play has no button, the next one has.
		Go( "Start", "Title" );
		// Clear leaves no saved ad time, so the first play after it shows no button but the next
		// one does.
		Click( "Debug" ); Click( "Clear" ); Frames( 60 );
		PlayToTheResult();
		Assert.False( Shown( "AdsButton" ) );
		Go( "Start", "Title" );
		PlayToTheResult();
		// Offline, the ad button shows a warning instead of an ad.
		Application.internetReachability = NetworkReachability.NotReachable;
		Click( "AdsButton" );
		Assert.True( Shown( "Warning" ) );
	}

	[Fact]
	public void ReviewRequestAfterEnoughPlays()
	{
		Boot();
		PlayToTheResult();
		Assert.False( Shown( "Review" ) );
		// A play count of 5 brings the review request; ReviewNo counts one later-push and hides
		// the request.
		Data.SetPlayCount( 5 ); GameData.GetInstance().Save();
		Go( "Start", "Title" );
		PlayToTheResult();
		Click( "ReviewNo" );
		Assert.Equal( 1, Data.GetCountLaterPush() );
		Assert.False( Shown( "Review" ) );

		// A review time one day back plus a temporary play count of 3 brings the request back.
		Data.SetLastTimeReview( System.DateTime.UtcNow.AddDays( -1 ) ); Data.SetTemPlayCount( 3 ); GameData.GetInstance().Save();
		Go( "Start", "Title" );
		PlayToTheResult();
		int coins = Data.GetCoin();
		Click( "ReviewYes" );
		Assert.True( Data.GetIsEndReview() );
		// ReviewYes marks the review done, adds 300 coins and opens the store page.
		Assert.Equal( coins + 300, Data.GetCoin() );
		Assert.Contains( "store-link", Application.OpenedURLs.Last() );
		// Back from the store: the bonus effect plays and the request goes.
		Program.Command( "pause" ); Program.Command( "resume" );
		Assert.NotNull( GameObject.Find( "Coin_Image" ).transform.Find( "Effect(Clone)" ) );
		Assert.False( Shown( "Review" ) );
	}

	[Fact]
	public void TitleGaugeFillsUpToOne()
	{
		Boot();
		Image gauge = GameObject.Find( "Gauge" ).GetComponent<Image>();
		float start = gauge.fillAmount;
		Frames( 10 );
		// The gauge grows within 10 frames and, after 1100 more, holds at exactly 1 without going
		// over.
		Assert.True( gauge.fillAmount > start );
		Frames( 1100 );
		Assert.Equal( 1f, gauge.fillAmount );
	}

	[Theory]
	[InlineData( "CharacterSelect", "Collection", "Collection" )]
	[InlineData( "Collection", "Gacha", "Gacha" )]
	[InlineData( "Gacha", "Option", "Option" )]
	[InlineData( "Option", "Character", "CharacterSelect" )]
	[InlineData( "Gacha", "Back", "Title" )]
	public void MenuButtonsGoWhereTheirCodeSays( string from, string button, string scene )
	{
		// Each row starts in one menu and checks where a button leads; Character goes to
		// CharacterSelect, and Back from Gacha goes to Title.
		Boot();
		Go( "Start", from );
		Assert.Equal( from, Application.loadedLevelName );
		Go( button );
		Assert.Equal( scene, Application.loadedLevelName );
	}
}
