using UnityEngine;
using EvvaRio;

/// <summary>
/// シーン遷移.
/// </summary>
public class SceneManager
{
	/// <summary>
	/// シーン遷移をリクエストする.
	/// </summary>
	public static void RequestScene( string iName )
	{
		RequestScene( iName, false );
	}

	/// <summary>
	/// Records the scene being left, closes every menu and loads the scene; with fade, through the
	/// screen fader and the loading UI.
	/// </summary>
	public static void RequestScene( string iName, bool iIsFade )
	{
		Player.GetPlayer().SetFormerSceneName( Application.loadedLevelName );

		MenuManager wMenuManager = MenuManager.GetInstance();
		if ( wMenuManager != null )
		{
			wMenuManager.TerminateAll();
		}

		ScreenFade wFade = ScreenFade.GetInstance();
		if ( iIsFade && wFade != null )
		{
			wFade.LoadScene( iName );
			return;
		}
		Application.LoadLevel( iName );
	}
}
