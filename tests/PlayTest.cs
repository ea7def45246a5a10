using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using PlayerData = EvvaRio.Player;

/// <summary>Starts the program as the host example does and plays it with taps and swipes.</summary>
public abstract class PlayTest : EngineTest
{
	protected static PlayerController Hero { get { return GameObject.Find( "Player" ).GetComponent<PlayerController>(); } }
	protected static GameContoroller Run { get { return GameObject.Find( "GameController" ).GetComponent<GameContoroller>(); } }
	protected static PlayerData Data { get { return PlayerData.GetPlayer(); } }

	/// <summary>A new start of the program (a fresh process: no player or screen scale in memory), signed out, in Title.</summary>
	protected static void Boot()
	{
		Host.Reset();
		Social.Active = null;
		const System.Reflection.BindingFlags statics = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
		typeof( PlayerData ).GetField( "mySelf", statics ).SetValue( null, null );
		typeof( EvvaRio.MenuManager ).GetField( "sScale", statics ).SetValue( null, Vector2.zero );
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Program.Boot();
		Frames( 5 );
	}

	protected static void Frames( int n ) { Program.Frames( n ); }
	protected static void Forward() { Program.Tap( 270, 300 ); Frames( 4 ); }
	protected static void Right() { Program.Swipe( 200, 300, 400, 300 ); Frames( 4 ); }
	protected static void Left() { Program.Swipe( 400, 300, 200, 300 ); Frames( 4 ); }
	protected static void Backward() { Program.Swipe( 270, 400, 270, 200 ); Frames( 4 ); }
	/// <summary>A run four rows forward that stops on the bowman's row until the result shows.</summary>
	protected static void PlayToTheResult() { Forward(); Forward(); Forward(); Forward(); Frames( 150 ); }
	protected static void Click( string name, string which = null ) { Assert( Program.Click( name, which ), "no button " + name ); }

	/// <summary>Clicks a button and waits for the scene it leads to.</summary>
	protected static void Go( string name, string which = null ) { Click( name, which ); Frames( 60 ); }

	protected static string Text( string name ) { return GameObject.Find( name ).GetComponent<Text>().text; }
	protected static bool Shown( string name ) { return GameObject.Find( name ) != null; }
	protected static string[] Floors() { return GameObject.Find( "Floors" ).GetComponentsInChildren<Transform>().Select( t => t.name ).ToArray(); }

	static void Assert( bool ok, string message ) { if( !ok ) throw new Xunit.Sdk.XunitException( message ); }
}
