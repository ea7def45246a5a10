/*
 * Saves and loads raw byte arrays as files under Application.persistentDataPath, in the subfolder
 * that the static sDir table maps to a DataType. Save creates the folder if needed and overwrites
 * the file, and Load returns an empty array for a missing file.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace EvvaRio
{
	public class DataManager
	{
		// データの種別.
		public enum DataType
		{
			TABLE = 0, // テーブル.
			MEDIA, // メディア（サウンド、テクスチャ）.
		};

		

		// 保存先のパス.
		protected static Dictionary<DataType,string> sDir;

		static DataManager()
		{
			sDir = new Dictionary<DataType,string>();
			sDir.Add( DataType.TABLE, "table/" );
			sDir.Add( DataType.MEDIA, "media/" );
		}

		public DataManager()
		{
		}

		// 指定した種類のパスの取得.
		public string   GetSavePath( DataType iType )
		{
			// そこから分岐してもらう.
			string  aDir = sDir.ContainsKey( iType ) ? sDir[ iType ] : string.Empty;

			// A type missing from sDir gets no subfolder, leaving persistentDataPath plus "/".
			return Application.persistentDataPath + "/" + aDir;
		}

		//--- データの保存と読込 ---
		// 保存.
		public void Save( DataType iType, string iName, byte[] iData )
		{
			string aPath = GetSavePath( iType );
			// Directory.CreateDirectory also creates any missing parent folders.
			if( Directory.Exists( aPath ) == false )
			{
				Directory.CreateDirectory( aPath );
			}
			using( FileStream   aStream = new FileStream( aPath + iName, FileMode.Create ) ) // 作成（上書き）.
			{
				using( BinaryWriter aBinaryWriter = new BinaryWriter( aStream ) )
				{
					aBinaryWriter.Write( iData );
				}
			}
		}
		
		// 読み込み.
		public byte[] Load( DataType iType, string iName )
		{
			string    aPath = GetSavePath( iType );
			if( File.Exists( aPath + iName ) == false )
			{
				return new byte[0];
			}
			

			FileInfo  aFile = new FileInfo( aPath + iName );
			long TextByteSize = aFile.Length;
			var TextFileBytes = new List<byte>();
			// パフォーマンスの都合上、ファイルを小分けにして取得する.
			using( FileStream   aStream = new FileStream( aPath + iName, FileMode.Open ) ) // オープンのみ.
			{
				using( BinaryReader aBinaryReader = new BinaryReader( aStream ) )
				{
					// Reads in 1024-byte chunks: a 2500-byte file is read at offsets 0, 1024 and
					// 2048, and the last read returns 452 bytes.
					for( long i = 0; i < TextByteSize; i += 0x400 )
					{
						TextFileBytes.AddRange( aBinaryReader.ReadBytes( 0x400 ) );
					}
				}
			}

			return TextFileBytes.ToArray();

		}
	}
}
