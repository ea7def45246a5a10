/*
 * Saves and restores selected private fields of the Player object as an XML file in the persistent
 * data folder, using reflection. PlayerDataSave writes one element per name in SAVE_FIELDS under a
 * "save" root. Load reads each child element back into the Player field of the same name, and
 * ToText and FromText share one text format so values round-trip. When there is no save file, Load
 * applies the first-launch values through SetFirstValues; Reset deletes the file, restores
 * defaults and does the same.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace EvvaRio
{
	/// <summary>
	/// セーブデータ. Writes the player's progress, records and settings to
	/// persistentDataPath/SAVE_NAME and reads them back; the values of one session only (score,
	/// viewed character, page, ...) are not saved.
	/// </summary>
	public class GameData : EL_Singleton<GameData>
	{
		/// <summary>
		/// GetPath joins this name to persistentDataPath, and Load, PlayerDataSave and Reset all
		/// use that same path.
		/// </summary>
		private const string SAVE_NAME = "savedata.xml";

		/// <summary>
		/// 初回起動時に持っているキャラクター (Item ID).
		/// </summary>
		public int FirstCharacterID = 1101;

		/// <summary>
		/// 保存するPlayerのフィールド.
		/// </summary>
		private static readonly string[] SAVE_FIELDS =
		{
			"personalBest", "coin", "acquisitionItem", "acquisitionNumber", "newItemsID", "playerCharacterID",
			"totalScore", "totalCoin", "playCount", "dieTypeArrow", "dieTypeSlash", "dieTypeFlame",
			"dieTypeThunder", "dieTypeRiver", "dieTypeFlowed", "dieTypeDeadLine", "dieTypeWind",
			"openChestCount", "itemGetCount", "openAchievementID", "isSoundPlay", "soundVolume", "isTablet",
			"isFirstUnityAds", "isFirstPlay", "canPushNotification", "wasLogin", "isEndReview",
			"lastTimeGift", "lastOpenCharacter", "countLaterPush", "lastTimeReview", "temPlayCount",
			"lastTimeUnityAds", "lastTimeImobile",
		};

		private string GetPath()
		{
			return Application.persistentDataPath + "/" + SAVE_NAME;
		}

		/// <summary>
		/// 読み込み. With no save, the player gets the first-launch values.
		/// </summary>
		public void Load()
		{
			// With no file, nothing is read; the first-launch values are applied over whatever the
			// Player already holds.
			if ( !File.Exists( GetPath() ) )
			{
				SetFirstValues();
				return;
			}

			XmlDocument wDocument = new XmlDocument();
			// A null resolver keeps the load from fetching external entities or DTDs named in the
			// file.
			wDocument.XmlResolver = null;
			wDocument.Load( GetPath() );
			Player wPlayer = Player.GetPlayer();
			foreach ( XmlNode wNode in wDocument.DocumentElement.ChildNodes )
			{
				// Elements are matched by name to Player's non-public instance fields. An element
				// with no matching field is skipped, and a field with no element keeps its current
				// value.
				FieldInfo wField = GetField( wNode.Name );
				if ( wField != null )
				{
					// For example, a List<int> field with the text "1101,2101" becomes the list
					// [1101, 2101].
					wField.SetValue( wPlayer, FromText( wNode.InnerText, wField.FieldType ) );
				}
			}
		}

		/// <summary>
		/// 保存.
		/// </summary>
		public void Save()
		{
			PlayerDataSave();
		}

		/// <summary>
		/// プレイヤーデータの保存.
		/// </summary>
		public void PlayerDataSave()
		{
			XmlDocument wDocument = new XmlDocument();
			// Load reads only the root's children, so it does not check the root's name.
			XmlElement wRoot = wDocument.CreateElement( "save" );
			wDocument.AppendChild( wRoot );
			Player wPlayer = Player.GetPlayer();
			foreach ( string wName in SAVE_FIELDS )
			{
				XmlElement wElement = wDocument.CreateElement( wName );
				// GetField is not null-checked here, so every name in SAVE_FIELDS must be a
				// non-public instance field of Player.
				wElement.InnerText = ToText( GetField( wName ).GetValue( wPlayer ) );
				wRoot.AppendChild( wElement );
			}
			wDocument.Save( GetPath() );
		}

		/// <summary>
		/// セーブを消し、初回起動の状態に戻す.
		/// </summary>
		public void Reset()
		{
			if ( File.Exists( GetPath() ) )
			{
				File.Delete( GetPath() );
			}
			// A new Player supplies the default value of each saved field for the live player;
			// fields not named in SAVE_FIELDS keep their current values.
			Player wFresh = new Player();
			foreach ( string wName in SAVE_FIELDS )
			{
				FieldInfo wField = GetField( wName );
				wField.SetValue( Player.GetPlayer(), wField.GetValue( wFresh ) );
			}
			SetFirstValues();
		}

		private void SetFirstValues()
		{
			Player wPlayer = Player.GetPlayer();
			wPlayer.SetIsSoundPlay( true );
			wPlayer.SetSoundVolume( 1.0f );
			wPlayer.SetIsFirstPlay( true );
			wPlayer.SetIsFirstUnityAds( true );
			wPlayer.SetCharacterID( FirstCharacterID );
			// acquisitionItem and acquisitionNumber are parallel lists (count at the same index).
			// The check means a second call adds neither an ID nor a count.
			if ( !wPlayer.GetAcquisitionItem().Contains( FirstCharacterID ) )
			{
				wPlayer.GetAcquisitionItem().Add( FirstCharacterID );
				wPlayer.GetAcquisitionNumber().Add( 1 );
			}
		}

		private static FieldInfo GetField( string iName )
		{
			// Only non-public instance fields are searched, so a public field of that name would
			// return null.
			return typeof( Player ).GetField( iName, BindingFlags.Instance | BindingFlags.NonPublic );
		}

		private static string ToText( object iValue )
		{
			if ( iValue is DateTime )
			{
				// ToBinary keeps the DateTime's Kind in a single long, which FromBinary restores.
				return ( (DateTime)iValue ).ToBinary().ToString( CultureInfo.InvariantCulture );
			}
			if ( iValue is List<int> )
			{
				// For example, [1101, 2101] becomes "1101,2101", and an empty list becomes "".
				return string.Join( ",", (List<int>)iValue );
			}
			// The invariant culture makes "0.5" read back the same whatever the device's locale; a
			// bool becomes "True" or "False".
			return System.Convert.ToString( iValue, CultureInfo.InvariantCulture );
		}

		private static object FromText( string iText, Type iType )
		{
			if ( iType == typeof( DateTime ) )
			{
				return DateTime.FromBinary( long.Parse( iText, CultureInfo.InvariantCulture ) );
			}
			if ( iType == typeof( List<int> ) )
			{
				List<int> wList = new List<int>();
				// RemoveEmptyEntries turns "" into an empty list instead of passing "" to
				// int.Parse.
				foreach ( string wValue in iText.Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries ) )
				{
					wList.Add( int.Parse( wValue, CultureInfo.InvariantCulture ) );
				}
				return wList;
			}
			// The same invariant culture as ToText is used, so ints, floats and bools parse back.
			return System.Convert.ChangeType( iText, iType, CultureInfo.InvariantCulture );
		}

		protected override void Initialize()
		{
		}
	}
}
