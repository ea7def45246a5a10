/*
 * Holds AssetBundles in a dictionary keyed by a type string and loads materials, textures, text
 * assets and prefabs from them by name. DownLoad and LoadCache build the bundle URL from a base
 * URL and the type, and store the version. They then start a coroutine that fetches the file
 * through WWW, from Unity's cache when caching is enabled, waits up to mDownloadTimeout, and
 * stores the bundle under the type. The URL, version and last result are single fields shared by
 * every call, so callers should wait on the returned YieldInstruction and read GetLastResult
 * before starting another load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameDefine;
using System;

namespace EvvaRio
{
	/// <summary>
    ///  アセットバンドル管理クラス
    ///  シングルトンクラスにしています
    /// </summary>
    public class AssetBundleManager : EL_Singleton<AssetBundleManager>
    {
        /// <summary>
        /// Maps a type string to its bundle; an entry is added only after a successful fetch.
        /// </summary>
        private Dictionary<string, AssetBundle> mAssetBundleMap;
	
		// タイムアウトする時間.
		private float    mDownloadTimeout = 600f;//秒単位.

		private string   mURL;
        private int      mVersion;

		// 直近ダウンロード結果.
		private bool     mLastDownloadResult;
		

		// URL設定.
		public void         SetURL( string iURL ){ mURL = iURL; }

		// ダウンロードが行われたか？.
        public bool         IsLoaded( string iType )
        {
            // Stays true once a fetch for this type has succeeded, even after ClearBundles, since
            // entries are never removed.
            return mAssetBundleMap.ContainsKey( iType );
        }

        // マテリアル取得.
        public Material GetMaterial( string iResourceName, string iTextureName, string iType )
        {
            // IsLoaded(iType) must be true first, since the Dictionary indexer throws
            // KeyNotFoundException for an unknown type; the null check only covers a stored null
            // bundle. The named texture comes from the same bundle and becomes the material's main
            // texture.
            Material aMaterial = null;
            Texture2D aTexture = null;
            if( mAssetBundleMap[ iType ] == null )
            {
                GameDebug.Log( "Failed DownLoaded: " + iType );
                return null;
            }

            aMaterial = mAssetBundleMap[ iType ].LoadAsset<Material>( iResourceName );
            aTexture = mAssetBundleMap[ iType ].LoadAsset<Texture2D>( iTextureName );
            aMaterial.mainTexture = aTexture;
            return aMaterial;
        }

        // テクスチャ取得.
        public Texture GetTexture( string iTextureName, string iType )
        {
            Texture aTexture = null;
            if( mAssetBundleMap[ iType ] == null )
            {
                GameDebug.Log( "Failed DownLoaded: " + iType );
                return null;
            }

            aTexture = mAssetBundleMap[ iType ].LoadAsset<Texture>( iTextureName );
            return aTexture;
        }
        
        // テキスト取得.
        public TextAsset GetText( string iName )
        {
            // Text assets default to the bundle stored under the type "XML".
            return GetText( iName, "XML" );
        }
        public TextAsset GetText( string iName, string iType )
        {
            TextAsset aAsset = null;
            if( mAssetBundleMap[ iType ] == null )
            {
                GameDebug.Log( "Failed DownLoaded: " + iType );
                return null;
            }

            aAsset = mAssetBundleMap[ iType ].LoadAsset<TextAsset>( iName );
            return aAsset;
        }

        // リソース取得.
        public GameObject GetResource( string iType, string iName )
        {
            GameObject aAsset = null;
            if( mAssetBundleMap[ iType ] == null )
            {
                GameDebug.Log( "Failed DownLoaded: " + iType );
                return null;
            }

            aAsset = mAssetBundleMap[ iType ].LoadAsset<GameObject>( iName );
            return aAsset;
        }

        // アセットバンドルに含まれているアセットを全て消す（基本的に使わない）
        public void ClearBundles()
        {
            // Unload(false) frees each bundle's own data but leaves the assets already loaded from
            // it, and UnloadUnusedAssets then frees those no longer referenced.
            foreach( string aKey in mAssetBundleMap.Keys )
            {
                if( mAssetBundleMap[ aKey ] != null )
                {
                    mAssetBundleMap[ aKey ].Unload( false );
                }
            }
            Resources.UnloadUnusedAssets();
        }

        //--------- // ダウンロード関連 ---------------
		public YieldInstruction DownLoad( string iURL, string iType, int iVersion )
	    {
		CreateURL( iURL, iType );
            mVersion = iVersion;
            return StartCoroutine( DownLoadProcess( iType ) );
        }
        public IEnumerator DownLoadProcess( string iType )
        {
            // Starts false, so an early exit or a failed fetch is reported as failure.
            mLastDownloadResult = false;
            // URLが設定されていないなら終了.
            if( mURL.Length <= 0 ){ yield break; }

            // キャッシュ化されているかチェック（バージョンが違ったら再ダウンロード）
            WWW aDownload;
            // With caching on, LoadFromCacheOrDownload reuses a cached copy only when its version
            // matches mVersion, and the cache must be ready before it is called.
            if( Caching.enabled == true )
            {
                while( Caching.ready == false ){ yield return null; }
                aDownload = WWW.LoadFromCacheOrDownload( mURL, mVersion );
            }
            else
            {
                aDownload = new WWW( mURL );
            }

            // タイムアウト時間まで待つ.
            yield return StartCoroutine( WaitForDoneOrTimedOut( aDownload, mDownloadTimeout ) );

            // 取得失敗.
            if( aDownload.isDone == false || string.IsNullOrEmpty( aDownload.error ) == false )
            {
                // A fetch that is still not done after the wait, because of a timeout or lost
                // network, or that reports an error, leaves the map unchanged and the result
                // false.
                GameDebug.LogError( aDownload.error );
                aDownload.Dispose();
                yield break; // エラーの場合はbundleには何も入っていない
            }

            // バンドルを保存
            if( mAssetBundleMap.ContainsKey( iType ) == true )
            {
                mAssetBundleMap[ iType ] = aDownload.assetBundle;
            }
            else
            {
                mAssetBundleMap.Add( iType, aDownload.assetBundle );
            }
            mAssetBundleMap[ iType ].Unload( false );
            aDownload.Dispose();
            aDownload = null;

            // ダウンロード結果
            mLastDownloadResult = true;
        }

        public YieldInstruction LoadCache( string iURL, string iType )
        {
            // Reuses the version from the previous call, or 1 after Initialize.
            return LoadCache( iURL, iType, mVersion );
        }
        public YieldInstruction LoadCache( string iURL, string iType, int iVersion )
	    {
	    CreateURL( iURL, iType );
		    mVersion = iVersion;
            return StartCoroutine( LoadCacheProcess( iType ) );
        }
        public IEnumerator LoadCacheProcess( string iType )
        {
            // Starts true, so the empty-URL exit and an already-stored bundle count as success; it
            // turns false only once a fetch is actually needed.
            mLastDownloadResult = true;
            // URLが設定されていないなら終了.
            if( mURL.Length <= 0 ){ yield break; }

            if( mAssetBundleMap.ContainsKey( iType ) == true )
            {
                if( mAssetBundleMap[ iType ] != null )
                {
                    yield break;
                }
            }
            mLastDownloadResult = false;

            // キャッシュ化されているかチェック（バージョンが違ったら再ダウンロード）
            WWW aDownload;
            if( Caching.enabled == true )
            {
                while( Caching.ready == false ){ yield return null; }
                aDownload = WWW.LoadFromCacheOrDownload( mURL, mVersion );
            }
            else
            {
                aDownload = new WWW( mURL );
            }

            // タイムアウト時間まで待つ.
            yield return StartCoroutine( WaitForDoneOrTimedOut( aDownload, mDownloadTimeout ) );

            // 取得失敗.
            if( aDownload.isDone == false || string.IsNullOrEmpty( aDownload.error ) == false )
            {
                GameDebug.LogError( aDownload.error );
                aDownload.Dispose();
                yield break; // エラーの場合はbundleには何も入っていない
            }

            // キャッシュを保存
            if( mAssetBundleMap.ContainsKey( iType ) == true )
            {
                // Unlike DownLoadProcess, the stored bundle is not unloaded here.
                mAssetBundleMap[ iType ] = aDownload.assetBundle;
            }
            else
            {
                GameDebug.Log( "Add Chache" );
                mAssetBundleMap.Add( iType, aDownload.assetBundle );
            }

            aDownload.Dispose();
            aDownload = null;

            // ダウンロード結果
            mLastDownloadResult = true;
        }

		// タイムアウトチェック.
		public IEnumerator      WaitForDoneOrTimedOut( WWW www, float iTimeOutSeconds )
		{
			// Polls every 0.1 s of game time until the fetch is done, the device reports no
			// network, or the whole seconds elapsed reach the timeout; with 600 the loop stops at
			// the first check after at least 600 s. One more frame is always yielded, and the
			// caller tells the cases apart through isDone and error.
			float aBase = Time.time;
		
			while( www.isDone == false )
			{
				// ネットに繋がっていない.
				if( Application.internetReachability == NetworkReachability.NotReachable )
				{
					break;		
				}
				if( (int)( Time.time - aBase ) < iTimeOutSeconds )
				{
					yield return new WaitForSeconds( 0.1f );
				}else{
					break;
				}
			}
			yield return null;
		}		

		// 直近結果.
		public bool         GetLastResult(){ return mLastDownloadResult; }


        // 初期化.
        protected override void Initialize()
        {
            // アセットバンドル初期化
            mAssetBundleMap = new Dictionary<string, AssetBundle>();
            //ダミーver
            mVersion = 1;

			mLastDownloadResult = false;
        }

        //URL生成
        public void CreateURL( string iURL, string iType )
        {
            // For a base B and type "UI" this gives "B/project/Android/Resource_UI.unity3d?time="
            // plus a 12-digit minute timestamp, so the query string changes every minute.
            mURL = iURL + "/project/Android/Resource_"+  iType + ".unity3d";
            mURL += "?time=" + System.DateTime.Now.ToString( "yyyyMMddHHmm" );
        }

        //--------------- // プリロード ------------------------
		public YieldInstruction	DataLoadFromCache(){ return StartCoroutine( DataLoadFromCacheProcess() );	}
		
		/// <summary>
		/// Reports success and ends one frame later without loading anything.
		/// </summary>
		private IEnumerator			DataLoadFromCacheProcess()
		{
		//何もしてない.
			mLastDownloadResult = true;
			yield return null;
		}
	
	}
}
