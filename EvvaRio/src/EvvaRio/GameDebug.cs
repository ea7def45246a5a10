using UnityEngine;

namespace EvvaRio
{
	/// <summary>
	/// デバッグ機能. Logs are printed unless the boot mode is RELEASE.
	/// </summary>
	public class GameDebug
	{
		/// <summary>
		/// デバッグメニューの名前 (UIs/Menu_Debug).
		/// </summary>
		public const string DEBUG_MENU_NAME = "Menu_Debug";

		public static void Log( object iMessage )
		{
			if ( Game.GetBootMode() != Game.BootMode.RELEASE )
			{
				Debug.Log( iMessage );
			}
		}

		public static void LogError( object iMessage )
		{
			if ( Game.GetBootMode() != Game.BootMode.RELEASE )
			{
				Debug.LogError( iMessage );
			}
		}

		/// <summary>
		/// デバッグメニューを閉じる.
		/// </summary>
		public static void TerminateDebugMenu()
		{
			Menu wMenu = MenuManager.GetMenu<Menu>( DEBUG_MENU_NAME );
			if ( wMenu != null )
			{
				wMenu.Terminate();
			}
		}
	}
}
