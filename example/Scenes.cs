// The host example's scenes and prefabs: the objects, components and references that Unity's
// scene and prefab files would hold. Art is a blank placeholder; only what the code looks up is built.
using EvvaRio;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Build( string name )
	{
		switch( name )
		{
			case "Initialize": new GameObject( "Initialize" ).AddComponent<InitializeMain>(); break;
			default: SceneMenu( "Menu_" + name, name ); break;
		}
	}

	/// <summary>The scene's canvas (a MenuManager copy that hands its menu over) with one menu.</summary>
	static GameObject SceneMenu( string menuName, string title )
	{
		GameObject canvas = new GameObject( "MenuManager", typeof( RectTransform ), typeof( Canvas ) );
		canvas.AddComponent<MenuManager>();
		GameObject menu = UI( menuName, canvas.transform );
		menu.AddComponent<Menu>();
		UI( "Title", menu.transform ).AddComponent<Text>().text = title;
		return menu;
	}

	static GameObject UI( string name, Transform parent )
	{
		GameObject go = new GameObject( name, typeof( RectTransform ) );
		go.transform.SetParent( parent, false );
		return go;
	}

	public static void RegisterPrefabs()
	{
		Host.Prefab( "UIs/UI_Loading", () => { GameObject go = new GameObject( "UI_Loading", typeof( RectTransform ) ); go.AddComponent<UI_Loading>(); return go; } );
	}
}
