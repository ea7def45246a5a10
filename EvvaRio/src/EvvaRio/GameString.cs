namespace EvvaRio
{
	/// <summary>
	/// ゲーム内文字列. One row of the string table Resources/XML/gamestring: an ID and the text in
	/// each language.
	/// </summary>
	public class GameString
	{
		/// <summary>
		/// 文字列テーブル名.
		/// </summary>
		private const string TABLE_NAME = "gamestring";

		public string ID;
		public string Japanese;
		public string English;

		/// <summary>
		/// Game.GetLanguage() の文字列を返す. An unknown key gives an empty string.
		/// </summary>
		public static string GetString( string iKey )
		{
			GameString wRow = new TableDataManager().Find<GameString>( TABLE_NAME, iKey );
			if ( wRow == null )
			{
				GameDebug.LogError( "No string: " + iKey );
				return string.Empty;
			}
			return Game.GetLanguage() == Language.English ? wRow.English : wRow.Japanese;
		}
	}
}
