// Stand-in for the Unity engine (UnityEngine): time, input, screen, log, application and resources.
// The host program sets the input, the screen size and the network state.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// Unlike Unity, which reads a real clock on every call, this only moves when the host
		/// advances a frame, so it stays constant within a frame.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }

		internal static void Advance( float seconds )
		{
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
			unscaledTime += seconds;
			frameCount++;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape, Return, Space, Menu }

	public static class Input
	{
		static readonly bool[] sDown = new bool[ 3 ], sUp = new bool[ 3 ], sHeld = new bool[ 3 ];
		static readonly HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
		static readonly List<Touch> sTouches = new List<Touch>();
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;

		public static bool GetMouseButtonDown( int button ) { return sDown[ button ]; }
		public static bool GetMouseButtonUp( int button ) { return sUp[ button ]; }
		public static bool GetMouseButton( int button ) { return sHeld[ button ]; }
		public static bool GetKeyDown( KeyCode key ) { return sKeysDown.Contains( key ); }
		/// <summary>
		/// Identical to GetKeyDown here, so a key counts only in the frame it was pressed; Unity's
		/// GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey( KeyCode key ) { return sKeysDown.Contains( key ); }
		public static int touchCount { get { return sTouches.Count; } }
		public static Touch GetTouch( int index ) { return sTouches[ index ]; }

		/// <summary>Host: the mouse (finger 0) for the next frame.</summary>
		public static void SetMouse( Vector2 position, bool down, bool held, bool up )
		{
			mousePosition = position;
			sDown[ 0 ] = down; sHeld[ 0 ] = held; sUp[ 0 ] = up;
		}
		/// <summary>Host: the touches that the screen reports for the next frame.</summary>
		public static void SetTouches( params Touch[] touches ) { sTouches.Clear(); sTouches.AddRange( touches ); }
		/// <summary>Host: a key pressed in the next frame.</summary>
		public static void PressKey( KeyCode key ) { sKeysDown.Add( key ); }

		internal static void EndFrame()
		{
			sDown[ 0 ] = sUp[ 0 ] = false;
			sKeysDown.Clear();
		}
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight, PortraitUpsideDown, AutoRotation }

	public static class Screen
	{
		public static int width = 540;
		public static int height = 960;
		public static float dpi = 320;
		public static bool fullScreen;
		public static int sleepTimeout;
		public static ScreenOrientation orientation;
		public static void SetResolution( int w, int h, bool full ) { SetResolution( w, h, full, 0 ); }
		/// <summary>
		/// The refresh rate is ignored, while Unity passes it on to the display.
		/// </summary>
		public static void SetResolution( int w, int h, bool full, int refreshRate ) { width = w; height = h; fullScreen = full; }
	}

	public static class Debug
	{
		public static Action<string> Output = Console.WriteLine;
		public static void Log( object message ) { Output( Convert.ToString( message ) ); }
		public static void LogWarning( object message ) { Output( "Warning: " + message ); }
		public static void LogError( object message ) { Output( "Error: " + message ); }
		public static void LogException( Exception e ) { Output( "Exception: " + e ); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, OSXEditor, LinuxPlayer }
	public enum SystemLanguage { Japanese, English, Unknown }

	public static class Application
	{
		internal static string sLoadedLevelName = string.Empty;
		/// <summary>Set by the host; the game starts online.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
		public static int targetFrameRate;
		public static bool isPlaying = true;
		/// <summary>Every URL opened and whether Quit was asked, in order, for the host to read.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		public static bool QuitRequested;

		/// <summary>From the PERSISTENT_DATA_PATH setting, else a folder under the user's local data.</summary>
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable( "PERSISTENT_DATA_PATH" );
				if( string.IsNullOrEmpty( p ) )
				{
					p = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create ), "GridRunner" );
				}
				Directory.CreateDirectory( p );
				return p;
			}
		}
		public static string temporaryCachePath { get { return Path.Combine( persistentDataPath, "cache" ); } }
		public static string loadedLevelName { get { return sLoadedLevelName; } }
		public static void LoadLevel( string name ) { Host.RequestScene( name ); }
		public static void OpenURL( string url ) { OpenedURLs.Add( url ); Debug.Log( "OpenURL: " + url ); }
		public static void Quit() { QuitRequested = true; Debug.Log( "Application.Quit" ); }
		/// <summary>
		/// Writes no file here; Unity saves a PNG of the screen to the path.
		/// </summary>
		public static void CaptureScreenshot( string path ) {}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public byte[] bytes { get; private set; }
		public TextAsset( string text ) { this.text = text; bytes = System.Text.Encoding.UTF8.GetBytes( text ); }
		public TextAsset( byte[] bytes ) { this.bytes = bytes; text = System.Text.Encoding.UTF8.GetString( bytes ); }
	}

	public static class Resources
	{
		/// <summary>The folder that plays Unity's Assets/Resources; set by the host.</summary>
		public static string Folder = "Resources";

		/// <summary>A prefab the host registered, else a text file in the folder, else null.</summary>
		public static Object Load( string path )
		{
			Object asset = Host.FindAsset( path );
			if( asset != null ) return asset;
			foreach( string ext in new string[] { ".xml", ".txt", ".json", ".bytes" } )
			{
				string file = Path.Combine( Folder, path + ext );
				if( File.Exists( file ) )
				{
					TextAsset t = new TextAsset( File.ReadAllBytes( file ) );
					t.name = Path.GetFileName( path );
					return t;
				}
			}
			return null;
		}

		/// <summary>As Load; any other path gives a blank placeholder of the asked type.</summary>
		public static Object Load( string path, Type type )
		{
			Object o = Load( path );
			if( type.IsInstanceOfType( o ) ) return o;
			return Placeholder.Make( type, path );
		}
		public static T Load<T>( string path ) where T : Object { return (T)Load( path, typeof( T ) ); }
		public static void UnloadUnusedAssets() {}
	}

	/// <summary>Blank stand-ins for art that is not here.</summary>
	internal static class Placeholder
	{
		internal static Object Make( Type type, string path )
		{
			if( type == typeof( GameObject ) || typeof( Component ).IsAssignableFrom( type ) || type.IsAbstract ) return null;
			if( type == typeof( Object ) ) type = typeof( Texture2D );
			Object o = (Object)Activator.CreateInstance( type, true );
			o.name = Path.GetFileName( path );
			return o;
		}
	}
}
