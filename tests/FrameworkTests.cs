/*
 * Tests the started program's framework after Boot: touch tracking, menu booting and back-key
 * closing, dialogs answering their caller, buttons and long taps, asset bundles served by a local
 * HTTP server, pausing and time scale, and effect placement. Each test feeds input through the
 * Input stub, Click or Program.Tap, advances frames, then checks what the managers expose. Caller
 * stands in for the menu that opened a dialog or owns buttons, recording the dialog's answer and
 * the pressed button's name.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading;
using EvvaRio;
using UnityEngine;
using Xunit;

/// <summary>The framework as the started program holds it.</summary>
public class FrameworkTests : PlayTest
{
	/// <summary>Takes the dialogs' answers, as a caller's OnFinishDialog does.</summary>
	public class Caller : Menu
	{
		/// <summary>
		/// Starts cast from -1 rather than the enum's default zero, so the first answer shows as a
		/// change whichever member it is.
		/// </summary>
		public SelectButton Answer = (SelectButton)( -1 );
		public string Caught;
		/// <summary>
		/// Private and called nowhere in this class, so a dialog can reach it only by reflection or
		/// by a message sent by name; the dialog test checks that it does.
		/// </summary>
		void OnFinishDialog( SelectButton iButton ) { Answer = iButton; }
		public override bool OnButtonPressed( ButtonController iButton )
		{
			// When the pressed button is a UI_ButtonGroup, the name recorded is that of the
			// group's GetCaller, not the group's own.
			UI_ButtonGroup group = iButton as UI_ButtonGroup;
			Caught = group != null ? group.GetCaller().name : iButton.name;
			return true;
		}
	}

	[Fact]
	public void TouchesBecomeSlotsWithPhasesAndATouchEffect()
	{
		Boot();
		EL_InputManager input = EL_InputManager.GetInstance();
		EL_InputManager.Touch touch;
		// Each SetTouches call replaces the touches the next frame sees; a new finger shows as
		// Began and spawns the touch effect.
		Input.SetTouches( new Touch { fingerId = 0, position = new Vector2( 100, 200 ), phase = TouchPhase.Began } );
		Frames( 1 );
		Assert.True( input.GetTouch( out touch ) );
		Assert.Equal( TouchPhase.Began, touch.Phase );
		Assert.True( Shown( "Touch(Clone)" ) );
		// Finger 0 moves from x 100 to 120 while finger 3 begins, so finger 0's delta is (20, 0)
		// and finger 3 takes slot 1.
		Input.SetTouches( new Touch { fingerId = 0, position = new Vector2( 120, 200 ), phase = TouchPhase.Moved },
			new Touch { fingerId = 3, position = new Vector2( 300, 300 ), phase = TouchPhase.Began } );
		Frames( 1 );
		Assert.True( input.GetTouchFromFingerID( out touch, 0 ) );
		Assert.Equal( TouchPhase.Moved, touch.Phase );
		Assert.Equal( new Vector2( 20, 0 ), touch.DeltaPosition );
		Assert.True( input.GetTouch( out touch, 1 ) );
		Assert.Equal( 3, touch.FingerID );
		// Finger 0 is reported Moved at the same position and comes out Stationary, so the phase
		// follows the position change; finger 3, now absent, shows as Ended.
		Input.SetTouches( new Touch { fingerId = 0, position = new Vector2( 120, 200 ), phase = TouchPhase.Moved } );
		Frames( 1 );
		Assert.True( input.GetTouchFromFingerID( out touch, 0 ) );
		Assert.Equal( TouchPhase.Stationary, touch.Phase );
		Assert.True( input.GetTouchFromFingerID( out touch, 3 ) );
		Assert.Equal( TouchPhase.Ended, touch.Phase );
		// With no touches, finger 3's ended slot is gone after one frame, and finger 0's after one
		// more, leaving a count of zero.
		Input.SetTouches();
		Frames( 1 );
		Assert.False( input.GetTouchFromFingerID( out touch, 3 ) );
		Frames( 1 );
		Assert.Equal( 0, input.GetTouchCount() );
	}

	[Fact]
	public void MenusBootOnceTerminateAndTakeTheBackKey()
	{
		Boot();
		Click( "Pause" );
		Menu pause = MenuManager.GetMenu<Menu>( "Menu_Pause" );
		Assert.True( pause.IsBoot() );
		Assert.Same( MenuManager.GetMenu<Menu>( "Menu_Battle" ), pause.GetParent() );
		// Booting a menu that is already up gives false and makes no second Menu_Pause; a name
		// with no menu also gives false.
		Assert.False( MenuManager.BootChildMenu( "Menu_Pause" ) );
		Assert.Single( Object.FindObjectsOfType<Menu_Pause>() );
		// Booted menus get the screen scale, so it is not one.
		Assert.NotEqual( Vector3.one, pause.transform.localScale );
		// The first Title's menu has the screen scale too.
		Assert.Equal( pause.transform.localScale, pause.GetParent().transform.localScale );
		Assert.False( MenuManager.BootMenu( "Menu_Missing" ) );
		Assert.False( MenuManager.BootMenu( "Menu_Pause" ) );

		// A frame passes before the key press; escape then closes the pause menu within two
		// frames.
		Program.Frames( 1 );
		Input.PressKey( KeyCode.Escape );
		Frames( 2 );
		Assert.Null( MenuManager.GetMenu<Menu>( "Menu_Pause" ) );
		Menu battle = MenuManager.GetMenu<Menu>( "Menu_Battle" );
		// Battle is the shown menu again: a dialog disables it, and closing the dialog keeps it shown.
		MenuManager.BootCommonDialogOK( battle.gameObject, "OK?" );
		Assert.False( battle.IsEnable() );
		Click( "OK" );
		Click( "Pause" );
		Assert.Same( battle, MenuManager.GetMenu<Menu>( "Menu_Pause" ).GetParent() );
		// The assert waits one frame, as the removal of the menus is expected by then.
		MenuManager.GetInstance().TerminateAll();
		Frames( 1 );
		Assert.Null( Object.FindObjectOfType<Menu_Battle>() );
	}

	[Fact]
	public void DialogsAnswerTheirCaller()
	{
		Boot();
		Caller caller = new GameObject( "Caller", typeof( RectTransform ) ).AddComponent<Caller>();
		// The yes/no dialog shows the message without an OK button; No answers the caller with NO
		// and removes Dialog_Common within the click.
		Assert.True( MenuManager.BootCommonDialogYesNo( caller.gameObject, "Sure?" ) );
		Assert.Equal( "Sure?", Text( "Message" ) );
		Assert.False( Shown( "OK" ) );
		Click( "No" );
		Assert.Equal( SelectButton.NO, caller.Answer );
		Assert.Null( MenuManager.GetMenu<Menu>( "Dialog_Common" ) );

		MenuManager.BootPurchaseDialogOK( caller.gameObject, "Buy?" );
		// The purchase dialog's Agreement01 button opens a URL, which the Application stub records
		// in OpenedURLs.
		Click( "Agreement01" );
		Assert.Equal( "http://localhost/agreement", Application.OpenedURLs.Last() );
		Click( "OK" );
		Assert.Equal( SelectButton.OK, caller.Answer );

		MenuManager.BootQuitDialogYesNo( caller.gameObject, "Quit?" );
		// Cleared first, so the assert shows that Yes on the quit dialog requested the quit.
		Application.QuitRequested = false;
		Click( "Yes" );
		Assert.True( Application.QuitRequested );

		MenuManager.BootMenu( "Dialog_Tutorial" );
		UI_DialogTutorial tutorial = MenuManager.GetMenu<UI_DialogTutorial>( "Dialog_Tutorial" );
		// After 50 frames the message alpha lies between 0.3 and 0.7, neither fully shown nor
		// hidden.
		Frames( 50 );
		Assert.InRange( tutorial.Message.color.a, 0.3f, 0.7f );
		Frames( 60 );
		// After 60 more frames, a tap closes the tutorial by the next frame.
		Program.Tap( 270, 480 );
		Frames( 1 );
		Assert.Null( MenuManager.GetMenu<Menu>( "Dialog_Tutorial" ) );
	}

	[Fact]
	public void ButtonsReachTheirControllerAndLongTapsFireOnce()
	{
		Boot();
		// The count of sound effect children before the click, so the assert can show the Pause
		// click added one.
		int sounds = SoundManager.GetInstance().SEs.childCount;
		Click( "Pause" );
		Assert.True( MenuManager.GetInstance().IsOperation() );
		Assert.Equal( sounds + 1, SoundManager.GetInstance().SEs.childCount );
		Click( "Back" );

		Caller caller = new GameObject( "Caller", typeof( RectTransform ) ).AddComponent<Caller>();
		GameObject group = new GameObject( "Group", typeof( RectTransform ) );
		group.transform.SetParent( caller.transform );
		UI_ButtonGroup buttons = group.AddComponent<UI_ButtonGroup>();
		// SetUp is called by hand on each button component because these objects are built in the
		// test.
		buttons.SetUp();
		GameObject child = new GameObject( "Second", typeof( RectTransform ), typeof( UnityEngine.UI.Button ) );
		child.transform.SetParent( group.transform );
		child.AddComponent<UI_Button>().SetUp();
		// Pressing the child must reach Caller.OnButtonPressed through the group, recording
		// Second.
		child.GetComponent<UnityEngine.UI.Button>().Press();
		Assert.Equal( "Second", caller.Caught );

		GameObject held = new GameObject( "Held", typeof( RectTransform ), typeof( UnityEngine.UI.Button ) );
		held.transform.SetParent( caller.transform );
		UI_LongTapButton longTap = held.AddComponent<UI_LongTapButton>();
		longTap.SetUp();
		caller.Caught = null;
		// Held 15 frames, released, then 30 more frames: nothing fires, so release cancels the
		// hold.
		longTap.OnPointerDown( null );
		Frames( 15 );
		longTap.OnPointerUp( null );
		Frames( 30 );
		Assert.Null( caller.Caught );
		longTap.OnPointerDown( null );
		Frames( 15 );
		// Leaving the button after 15 frames cancels the hold the same way.
		longTap.OnPointerExit( null );
		Frames( 30 );
		Assert.Null( caller.Caught );
		longTap.OnPointerDown( null );
		// Held 40 frames, the long tap reaches the caller once; another 40 frames of holding do
		// not fire it again.
		Frames( 40 );
		Assert.Equal( "Held", caller.Caught );
		caller.Caught = null;
		Frames( 40 );
		Assert.Null( caller.Caught );

		// SetHide(true) deactivates each button's own object.
		child.GetComponent<UI_Button>().SetHide( true );
		longTap.SetHide( true );
		Assert.False( child.activeSelf || held.activeSelf );
	}

	[Fact]
	public void BundlesDownloadLoadFromCacheAndFail()
	{
		Boot();
		AssetBundleManager bundles = new GameObject( "AssetBundleManager" ).AddComponent<AssetBundleManager>();
		MemoryStream zip = new MemoryStream();
		// A zip with one text entry and two empty ones; the asserts look assets up by entry name
		// without its extension.
		using( ZipArchive archive = new ZipArchive( zip, ZipArchiveMode.Create, true ) )
		{
			using( StreamWriter w = new StreamWriter( archive.CreateEntry( "greeting.txt" ).Open() ) ) w.Write( "hello" );
			archive.CreateEntry( "icon.png" );
			archive.CreateEntry( "material.mat" );
		}
		HttpListener server = new HttpListener();
		// Keeps runs in separate processes on separate ports between 18000 and 18999: process id
		// 12345 gives 18345.
		int port = 18000 + System.Environment.ProcessId % 1000;
		server.Prefixes.Add( "http://127.0.0.1:" + port + "/" );
		server.Start();
		// Answers each request: a path ending in Resource_test.unity3d gets the zip, any other
		// gets 404; GetContext throws once the server stops, which ends the loop.
		new Thread( () =>
		{
			while( server.IsListening )
			{
				HttpListenerContext c;
				try { c = server.GetContext(); } catch { return; }
				byte[] body = c.Request.Url.AbsolutePath.EndsWith( "Resource_test.unity3d" ) ? zip.ToArray() : null;
				c.Response.StatusCode = body != null ? 200 : 404;
				if( body != null ) c.Response.OutputStream.Write( body, 0, body.Length );
				c.Response.Close();
			}
		} ) { IsBackground = true }.Start();
		try
		{
			string url = "http://127.0.0.1:" + port;
			// Download then LoadCache of bundle test with the same version number, each reporting
			// success through GetLastResult.
			bundles.DownLoad( url, "test", 1 ); Wait( bundles );
			Assert.True( bundles.GetLastResult() );
			bundles.LoadCache( url, "test", 1 ); Wait( bundles );
			Assert.True( bundles.GetLastResult() );
			Assert.Equal( "hello", bundles.GetText( "greeting", "test" ).text );
			Assert.NotNull( bundles.GetTexture( "icon", "test" ) );
			Assert.NotNull( bundles.GetMaterial( "material", "icon", "test" ).mainTexture );
			// After ClearBundles, lookups in the dropped bundle give null.
			bundles.ClearBundles();
			Assert.Null( bundles.GetText( "greeting", "test" ) );

			// The server answers missing with 404, so the download fails.
			bundles.DownLoad( url, "missing", 1 ); Wait( bundles );
			Assert.False( bundles.GetLastResult() );
			// The network is then reported unreachable, and the next download also fails.
			Application.internetReachability = NetworkReachability.NotReachable;
			bundles.DownLoad( url, "other", 1 ); Wait( bundles );
			Assert.False( bundles.GetLastResult() );
		}
		finally { server.Stop(); }
	}

	/// <summary>Frames while the download runs on this machine.</summary>
	static void Wait( AssetBundleManager bundles )
	{
		// Polls up to 150 frames 20 ms apart, about 3 seconds, until GetLastResult is true, then 5
		// more frames; a failing download waits the full 150.
		for( int i = 0; i < 150 && !bundles.GetLastResult(); i++ ) { Frames( 1 ); Thread.Sleep( 20 ); }
		Frames( 5 );
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestoresTheScale()
	{
		Boot();
		Game.SetTimeScale( 0.5f );
		// Pausing holds timeScale at 0 even when the scale is set; unpausing restores the last
		// scale set, 2, not the 0.5 from before the pause.
		Game.SetPause( true );
		Assert.Equal( 0f, Time.timeScale );
		Game.SetTimeScale( 2f );
		Assert.Equal( 0f, Time.timeScale );
		Game.SetPause( false );
		Assert.Equal( 2f, Time.timeScale );
		// GetRate divides its first argument by the second and gives 0 when the second is 0: 1 and
		// 4 give 0.25.
		Assert.Equal( 0f, Game.GetRate( 5, 0 ) );
		Assert.Equal( 0.25f, Game.GetRate( 1, 4 ) );
		Assert.Equal( "v1.0.0", Game.GetVersion() );
		Assert.True( Game.IsDebug() );
		Assert.Equal( Language.Japanese, Game.GetLanguage() );
		// Restores the static scale, which the other tests would otherwise see.
		Game.SetTimeScale( 1f );
	}

	[Fact]
	public void EffectsBootAtAScreenPointThroughTheUICamera()
	{
		Boot();
		EffectManager.GetInstance().BootEffect( "Touch", new Vector2( 270, 480 ) );
		GameObject effect = GameObject.Find( "Touch(Clone)" );
		// The effect's x matches the UI camera's ScreenToWorldPoint for the same point at depth 0,
		// to 3 places, and its z is -499.
		Vector3 expected = MenuManager.GetInstance().GetUICamera().ScreenToWorldPoint( new Vector3( 270, 480, 0 ) );
		Assert.Equal( expected.x, effect.transform.position.x, 3 );
		Assert.Equal( -499f, effect.transform.position.z );
		// A name with no effect must return without throwing.
		EffectManager.GetInstance().BootEffect( "Missing", new Vector2( 0, 0 ) );
	}
}
