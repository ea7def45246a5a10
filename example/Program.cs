// The host example: plays Unity's part. It builds the scenes and prefabs that Unity would load from
// its asset files, feeds the screen's input from commands on standard input, and runs frames.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>Registers the scenes and prefabs and loads the Initialize scene.</summary>
	public static void Boot()
	{
		Resources.Folder = FindResources();
		Host.SceneBuilder = Scenes.Build;
		Scenes.RegisterPrefabs();
		Host.LoadScene( SceneName.SceneNames[ (int)SceneName.Scene.Initialize ] );
		Frames( 1 );
	}

	public static void Main()
	{
		Boot();

		string line;
		while( ( line = Console.ReadLine() ) != null )
		{
			string[] w = line.Trim().Split( new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries );
			if( w.Length == 0 ) continue;
			Console.WriteLine( "> " + line.Trim() );
			if( !Command( w ) ) return;
		}
	}

	/// <summary>Runs one command; false on quit.</summary>
	public static bool Command( params string[] w )
	{
		switch( w[ 0 ] )
		{
			case "frames": Frames( int.Parse( w[ 1 ] ) ); break;
			case "click": Click( w[ 1 ], w.Length > 2 ? w[ 2 ] : null ); break;
			case "tap": Tap( float.Parse( w[ 1 ] ), float.Parse( w[ 2 ] ) ); break;
			case "swipe": Swipe( float.Parse( w[ 1 ] ), float.Parse( w[ 2 ] ), float.Parse( w[ 3 ] ), float.Parse( w[ 4 ] ) ); break;
			case "back": Input.PressKey( KeyCode.Escape ); Frames( 1 ); break;
			case "pause": Host.Broadcast( "OnApplicationPause", true ); break;
			case "resume": Host.Broadcast( "OnApplicationPause", false ); break;
			case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
			case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
			case "texts": Texts(); break;
			case "quit": return false;
			default: Console.WriteLine( "unknown command: " + w[ 0 ] ); break;
		}
		return true;
	}

	/// <summary>The game's Resources folder, found above the build folder.</summary>
	public static string FindResources()
	{
		DirectoryInfo dir = new DirectoryInfo( AppContext.BaseDirectory );
		while( dir != null && !Directory.Exists( Path.Combine( dir.FullName, "GooglePlayGames", "Resources" ) ) ) dir = dir.Parent;
		return Path.Combine( dir != null ? dir.FullName : ".", "GooglePlayGames", "Resources" );
	}

	public static void Frames( int n ) { for( int i = 0; i < n; i++ ) Host.Step(); }

	/// <summary>A tap on the topmost active button of that name; where several share the name, the
	/// one going to the target scene or menu given, or the Nth of them.</summary>
	public static bool Click( string name, string which = null )
	{
		Button[] buttons = UnityEngine.Object.FindObjectsOfType<Button>().Where( b => b.name == name && b.isActiveAndEnabled ).ToArray();
		int n;
		Button button = which == null ? buttons.LastOrDefault()
			: int.TryParse( which, out n ) ? buttons.ElementAtOrDefault( n - 1 )
			: buttons.FirstOrDefault( b => b.GetComponent<EvvaRio.ButtonController>() != null && b.GetComponent<EvvaRio.ButtonController>().TargetName == which );
		bool pressed = button != null && button.Press();
		if( !pressed ) Console.WriteLine( "no active button " + name );
		Frames( 1 );
		return pressed;
	}

	public static void Tap( float x, float y ) { Swipe( new Vector2( x, y ), new Vector2( x, y ), 1 ); }
	public static void Swipe( float x1, float y1, float x2, float y2 ) { Swipe( new Vector2( x1, y1 ), new Vector2( x2, y2 ), 5 ); }

	/// <summary>A finger down at the start, moved over the frames, and up at the end.</summary>
	static void Swipe( Vector2 from, Vector2 to, int steps )
	{
		for( int i = 0; i <= steps; i++ )
		{
			Vector2 p = from + ( to - from ) * ( (float)i / steps );
			Input.SetMouse( p, i == 0, true, false );
			Input.SetTouches( new Touch { fingerId = 0, position = p, phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved } );
			Frames( 1 );
		}
		Input.SetMouse( to, false, false, true );
		Input.SetTouches( new Touch { fingerId = 0, position = to, phase = TouchPhase.Ended } );
		Frames( 1 );
		Input.SetTouches();
		Frames( 1 );
	}

	static void Texts()
	{
		foreach( Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where( t => t.isActiveAndEnabled ) )
		{
			Console.WriteLine( t.name + ": " + t.text );
		}
	}
}
