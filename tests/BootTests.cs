using System.IO;
using EvvaRio;
using UnityEngine;
using Xunit;

/// <summary>Initialize creates the singletons, refreshes the tables, loads the save, applies
/// the sound settings and reaches Title, where a second copy converts and destroys itself.</summary>
public class BootTests : EngineTest
{
	[Fact]
	public void InitializeReachesTitleWithTheSingletons()
	{
		Host.Reset();
		Menu sceneMenu = null;
		Host.SceneBuilder = name =>
		{
			if( name == "Initialize" ) new GameObject( "Initialize" ).AddComponent<InitializeMain>();
			if( name == "Title" )
			{
				GameObject copy = new GameObject( "MenuManager", typeof( RectTransform ), typeof( Canvas ) );
				copy.AddComponent<MenuManager>();
				GameObject menu = new GameObject( "Menu_Battle", typeof( RectTransform ) );
				menu.transform.SetParent( copy.transform );
				sceneMenu = menu.AddComponent<Menu>();
			}
		};
		Host.LoadScene( "Initialize" );
		for( int i = 0; i < 3; i++ ) Host.Step();

		Assert.Equal( "Title", Application.loadedLevelName );
		Assert.Equal( "Initialize", Player.GetPlayer().GetFormerSceneName() );
		Assert.NotNull( SoundManager.GetInstance() );
		Assert.NotNull( EL_InputManager.GetInstance() );
		Assert.NotNull( EffectManager.GetInstance() );
		Assert.NotNull( GameData.GetInstance() );
		Assert.NotNull( AchievementsManager.GetInstance() );
		Assert.NotNull( ScreenFade.GetInstance() );
		Assert.True( File.Exists( Path.Combine( DataPath, "table", "item" ) ) );
		Assert.True( SoundManager.GetInstance().IsSE() );
		Assert.Equal( 1.0f, SoundManager.GetInstance().GetBGMVolume() );

		// The Title scene's copy of the MenuManager gave its menu to the first one and went.
		Assert.Single( Object.FindObjectsOfType<MenuManager>() );
		Assert.Same( MenuManager.GetInstance().transform, sceneMenu.transform.parent );
		Assert.Same( sceneMenu, MenuManager.GetMenu<Menu>( "Menu_Battle" ) );
		Assert.True( sceneMenu.IsBoot() );
	}
}
