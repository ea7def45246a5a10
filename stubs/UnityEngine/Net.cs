// Stand-in for the Unity engine (UnityEngine): WWW really fetches its URL (http on this machine, or
// a file), Caching keeps a copy per URL and version, and an AssetBundle is a zip of named files.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient sClient = new HttpClient();
		readonly Task<byte[]> mTask;
		byte[] mBytes;
		string mError;
		AssetBundle mBundle;
		Action<byte[]> mOnDone;

		public string url { get; private set; }

		public WWW( string url )
		{
			this.url = url;
			// Unlike Unity's WWW, which does not look at internetReachability, this fails at once
			// for any non-file URL when the host has set it to NotReachable.
			if( !url.StartsWith( "file:" ) && Application.internetReachability == NetworkReachability.NotReachable )
			{
				mError = "Cannot resolve destination host";
				return;
			}
			mTask = url.StartsWith( "file:" ) ? Task.Run( () => File.ReadAllBytes( new Uri( url ).LocalPath ) ) : sClient.GetByteArrayAsync( url );
		}

		WWW( string url, byte[] cached ) { this.url = url; mBytes = cached; }

		public static WWW LoadFromCacheOrDownload( string url, int version )
		{
			string key = Caching.Key( url, version );
			byte[] cached;
			if( Caching.sStore.TryGetValue( key, out cached ) ) return new WWW( url, cached );
			WWW www = new WWW( url );
			www.mOnDone = bytes => Caching.sStore[ key ] = bytes;
			return www;
		}

		public bool isDone
		{
			get
			{
				if( mBytes != null || mError != null ) return true;
				if( mTask == null || !mTask.IsCompleted ) return false;
				if( mTask.IsFaulted || mTask.IsCanceled )
				{
					Exception e = mTask.Exception != null ? mTask.Exception.GetBaseException() : null;
					mError = e != null ? e.Message : "canceled";
				}
				else
				{
					mBytes = mTask.Result;
					if( mOnDone != null ) mOnDone( mBytes );
				}
				return true;
			}
		}
		public override bool keepWaiting { get { return !isDone; } }
		public string error { get { return isDone ? mError : null; } }
		public byte[] bytes { get { return isDone && mBytes != null ? mBytes : new byte[ 0 ]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString( bytes ); } }
		/// <summary>
		/// Progress jumps straight from 0 to 1 here, while Unity reports the fraction downloaded in
		/// between.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public AssetBundle assetBundle
		{
			get
			{
				if( mBundle == null && isDone && mBytes != null ) mBundle = AssetBundle.FromBytes( mBytes );
				return mBundle;
			}
		}
		public Texture2D texture { get { Texture2D t = new Texture2D(); t.LoadImage( bytes ); return t; } }
		/// <summary>
		/// Disposing does nothing here; in Unity it aborts the request and frees its data.
		/// </summary>
		public void Dispose() {}
	}

	public static class Caching
	{
		internal static readonly Dictionary<string, byte[]> sStore = new Dictionary<string, byte[]>();
		public static bool enabled = true;
		public static bool ready { get { return true; } }
		/// <summary>The query part of a URL does not name another bundle.</summary>
		internal static string Key( string url, int version )
		{
			int q = url.IndexOf( '?' );
			return ( q >= 0 ? url.Substring( 0, q ) : url ) + "#" + version;
		}
		public static bool CleanCache() { sStore.Clear(); return true; }
	}

	public class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> mFiles = new Dictionary<string, byte[]>( StringComparer.OrdinalIgnoreCase );

		internal static AssetBundle FromBytes( byte[] data )
		{
			try
			{
				AssetBundle b = new AssetBundle();
				using( ZipArchive zip = new ZipArchive( new MemoryStream( data ) ) )
				{
					foreach( ZipArchiveEntry e in zip.Entries )
					{
						if( e.FullName.EndsWith( "/" ) ) continue;
						using( MemoryStream m = new MemoryStream() ) { e.Open().CopyTo( m ); b.mFiles[ e.FullName ] = m.ToArray(); }
					}
				}
				return b;
			}
			catch( InvalidDataException ) { return null; }
		}

		public bool Contains( string name ) { return Entry( name ) != null; }

		string Entry( string name )
		{
			foreach( string key in mFiles.Keys )
			{
				if( key.Equals( name, StringComparison.OrdinalIgnoreCase ) ||
					Path.GetFileNameWithoutExtension( key ).Equals( name, StringComparison.OrdinalIgnoreCase ) ) return key;
			}
			return null;
		}

		public Object LoadAsset( string name ) { return LoadAsset( name, typeof( Object ) ); }
		public T LoadAsset<T>( string name ) where T : Object { return LoadAsset( name, typeof( T ) ) as T; }

		/// <summary>Text files become TextAssets; anything else a named blank placeholder of the asked type.</summary>
		public Object LoadAsset( string name, Type type )
		{
			if( mDestroyed ) return null;
			string key = Entry( name );
			if( key == null ) return null;
			string ext = Path.GetExtension( key ).ToLowerInvariant();
			bool text = ext == ".txt" || ext == ".xml" || ext == ".json" || ext == ".csv" || ext == ".bytes";
			if( text && type.IsAssignableFrom( typeof( TextAsset ) ) ) return new TextAsset( mFiles[ key ] ) { name = name };
			if( type == typeof( GameObject ) )
			{
				Host.sAssetMode++;
				try { return new GameObject( name ); }
				finally { Host.sAssetMode--; }
			}
			if( type == typeof( Object ) ) type = typeof( Texture2D );
			return Placeholder.Make( type, name );
		}

		public void Unload( bool unloadAllLoadedObjects ) { mDestroyed = true; }
	}
}
