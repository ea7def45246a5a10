// The host example's scenes and prefabs: the objects, components and references that Unity's
// scene and prefab files would hold. Art is a blank placeholder; only what the code looks up is built.
using System;
using System.Collections.Generic;
using EvvaRio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects by name for Host and registers the prefabs that scenes and game code
/// ask for. The static prefab fields below are filled by RegisterPrefabs and read by the scene
/// builders, so RegisterPrefabs has to run before any Build call or those references stay null.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Objects returned by Host.Prefab, kept so scene builders and later prefab builders can assign
	/// the same objects to component fields.
	/// </summary>
	static GameObject sEffect, sItemEffect, sCoinCount, sMagicBar;
	static GameObject sFloor, sRiver, sWood, sLotus, sObstacle, sCoin, sItem, sChest;
	static GameObject sBowman, sSwordsman, sHoming, sLine, sRange, sReaper;
	static GameObject sCharaIcon, sCategoryButton, sItemIcon, sResultIcon;

	/// <summary>
	/// Called with a scene name; a name not listed in the switch builds nothing.
	/// </summary>
	public static void Build( string name )
	{
		switch( name )
		{
			case "Initialize": Go( "Initialize" ).AddComponent<InitializeMain>(); break;
			case "Title": Title(); break;
			case "CharacterSelect": CharacterSelect(); break;
			case "CharacterView": CharacterView(); break;
			case "Collection": Collection(); break;
			case "CollectionDetails": CollectionDetails(); break;
			case "Gacha": Gacha(); break;
			case "Record":
				// Record has no builder of its own: its menu is only a row of navigation buttons,
				// from Back to Option.
				Nav( SceneMenu<Menu_Record>( "Menu_Record" ), "Back", "Ranking", "Achievement", "Character", "Collection", "Gacha", "Option" );
				break;
			case "Option": Option(); break;
			case "Share": Share(); break;
		}
	}

	//--- scenes ------------------------------------------------------------------------------

	/// <summary>The play scene: the player, the course, the reaper, the HUD and the title menu.</summary>
	static void Title()
	{
		// Title is the play scene, so it also gets the background-music object that Gacha and
		// Option build.
		Eternal();
		// The tag is set by hand here, as a scene file would store it.
		Go( "GameController", null, typeof( GameContoroller ) ).tag = "GameController";
		PlayerController player = PlayerObject();
		GameObject limits = Go( "MoveLimits" );
		// Each limit sits one unit outside the outermost lane: with LANES at 2, LimitLeft is at x
		// -3 and LimitRight at x 3.
		Go( "LimitLeft", limits.transform ).transform.localPosition = new Vector3( -CreateMap.LANES - 1, 0, 0 );
		Go( "LimitRight", limits.transform ).transform.localPosition = new Vector3( CreateMap.LANES + 1, 0, 0 );
		// Flat gives the limits low ground-level boxes rather than the full 0.8 cube that Box
		// makes.
		foreach( Transform limit in limits.transform ) Flat( limit.gameObject );
		player.moveLimits = limits.transform;

		// The loader components sit on the same Floors object as CreateMap, which gets every
		// course prefab built in Course and Enemies.
		GameObject floors = Go( "Floors", null, typeof( FloorBlockLodaer ), typeof( ObstacleLoader ), typeof( SwordsmanLoader ),
			typeof( HomingMagicianLoader ), typeof( LineMagicianLoader ), typeof( RangeMagicianLoader ) );
		CreateMap map = floors.AddComponent<CreateMap>();
		map.floor = sFloor; map.river = sRiver; map.wood = sWood; map.lotus = sLotus; map.obstacle = sObstacle;
		map.coin = sCoin; map.item = sItem; map.chest = sChest; map.bowman = sBowman;
		// Swordsman takes a list of prefabs, while the other enemy fields take a single prefab.
		map.swordsman = new List<GameObject> { sSwordsman };
		map.homingMagician = sHoming; map.lineMagician = sLine; map.rangeMagician = sRange;
		map.coinIncidence = 100;

		GameObject reaper = Go( "DeadLine", null, typeof( AudioSource ) );
		reaper.transform.position = new Vector3( 0, 0, -3 );
		// The reaper carries an AttackHit, so touching it ends the run with death type 8, as for
		// the attacks built by Attack.
		Box( reaper ); reaper.AddComponent<AttackHit>().deathType = 8;
		DeadLineController dead = reaper.AddComponent<DeadLineController>();
		// The reaper's controller gets the Reaper model prefab and two clips, each 0.5 s long from
		// Clip.
		dead.speed = 0.3f; dead.Model = sReaper; dead.attackSE = Clip( "attack" ); dead.nearSE = Clip( "near" );

		Transform menu = SceneMenu<Menu_Battle>( "Menu_Battle" );
		menu.GetComponent<Menu_Battle>().mGauge = Img( menu, "Gauge" );
		// Four buttons share the name Start and differ only in TargetName, so the host's click
		// command has to name the target, for example "click Start Gacha".
		foreach( string scene in new string[] { "CharacterSelect", "Collection", "Gacha", "Option" } ) Btn( menu, "Start", ButtonController.ButtonType.NONE, scene );
		Btn( menu, "Pause", ButtonController.ButtonType.BOOT_MENU, "Menu_Pause" );
		// Its target is the name under which Menus registers the debug menu prefab, so the
		// BOOT_MENU button and the prefab agree.
		Btn( menu, "Debug", ButtonController.ButtonType.BOOT_MENU, GameDebug.DEBUG_MENU_NAME );
		GameObject coin = UI( "Coin", menu );
		Img( coin.transform, "Coin_Image" );
		// The coin counter sits on the CoinText label, next to the Coin_Image icon under the same
		// Coin parent.
		Label( coin.transform, "CoinText" ).gameObject.AddComponent<CoinNumberController>().addBonusEffect = sEffect;
		Text score = Label( menu, "Score" );
		score.gameObject.AddComponent<Animation>();
		// The score view is built with an Animation component already on its object and the shared
		// effect prefab as its only effect.
		score.gameObject.AddComponent<ScoreViewController>().effects = new List<GameObject> { sEffect };
		GameObject key = UI( "Key", menu );
		Label( key.transform, "KeyNumber" );
		// KeyViewController goes on the Key parent, and the KeyNumber label is its child.
		key.AddComponent<KeyViewController>();
	}

	static void CharacterSelect()
	{
		Transform menu = SceneMenu<Menu_CharacterSelect>( "Menu_CharacterSelect" );
		Nav( menu, "Back", "Collection", "Gacha", "Record", "Option" );
		// CharacterSelectMain copies the character icon prefab into Characters and writes its page
		// number into the Page label.
		CharacterSelectMain main = UI( "Characters", menu ).AddComponent<CharacterSelectMain>();
		main.iconBase = sCharaIcon;
		main.pageText = Label( menu, "Page" );
		main.maxDisplay = 2;
		// NextPage and BackPage call CharacterSelectMain directly through plain Buttons, not
		// through UI_Button.
		Tap( menu, "NextPage", main.NextPage );
		Tap( menu, "BackPage", main.BackPage );
	}

	static void CharacterView()
	{
		// CameraRig comes first so the scene has a camera tagged MainCamera before the view and
		// player are built.
		CameraRig();
		ViewCamera view = Go( "View" ).AddComponent<ViewCamera>();
		view.cameraPos = new Vector3( 0, 0, -5 );
		// The same player object as in Title, flagged with isViewMode.
		PlayerObject().isViewMode = true;
		Transform menu = SceneMenu<Menu_CharacterView>( "Menu_CharacterView" );
		Nav( menu, "Back", "Decision" );
		Anim( UI( "Select_anim", menu ), 1f );
		Text name = Label( menu, "Name" );
		// ViewName and ViewText each get a reference to the Text on their own object.
		name.gameObject.AddComponent<ViewName>().viewName = name;
		Text detail = Label( menu, "Detail" );
		detail.gameObject.AddComponent<ViewText>().viewText = detail;
		ViewRarity rarity = UI( "Rarity", menu ).AddComponent<ViewRarity>();
		// The rarity Image sits on the same object as ViewRarity, with three rarity sprites to
		// choose from.
		rarity.rarityImage = rarity.gameObject.AddComponent<Image>();
		rarity.raritySprite = Sprites( 3 );
	}

	static void Collection()
	{
		Transform menu = SceneMenu<Menu_Collection>( "Menu_Collection" );
		Nav( menu, "Back", "Character", "Gacha", "Record", "Option" );
		CategoryList list = UI( "Categories", menu ).AddComponent<CategoryList>();
		// CategoryList takes the RectTransform of the category button prefab as its template and
		// lays the copies out at 400 by 100.
		list.ButtonBase = sCategoryButton.GetComponent<RectTransform>();
		list.ButtonSize = new Vector2( 400, 100 );
		// Both exclusion lists are empty, so no category is named in either.
		list.notCollectonCategory = new List<string>();
		Label( menu, "Rate" ).gameObject.AddComponent<CollectionRate>().notCollectonCategory = new List<string>();
	}

	static void CollectionDetails()
	{
		Transform menu = SceneMenu<Menu_CollectionDetails>( "Menu_CollectionDetails" );
		Nav( menu, "Back", "Character", "Collection", "Gacha", "Record", "Option" );
		GameObject grid = UI( "Items", menu );
		// The item dialog is built before CollectionMain and gets the item grid as its frame.
		Dialog dialog = DialogObject( menu, grid );
		CollectionMain main = grid.AddComponent<CollectionMain>();
		main.iconBase = sItemIcon;
		main.signboard = UI( "Signboard", menu, typeof( Signboard ) );
		Label( main.signboard.transform, "Category" );
		main.dialog = dialog.gameObject;
		main.pageText = Label( menu, "Page" );
		main.maxDisplay = 2;
		// Close, NextPage and BackPage call CollectionMain methods directly.
		Tap( dialog.transform, "Close", main.DeleteDialog );
		Tap( menu, "NextPage", main.Next );
		Tap( menu, "BackPage", main.Back );
		// The menu component gets the same grid and dialog objects that CollectionMain and the
		// dialog hold.
		menu.GetComponent<Menu_CollectionDetails>().frame = grid;
		menu.GetComponent<Menu_CollectionDetails>().dialog = dialog.gameObject;
	}

	static void Gacha()
	{
		CameraRig();
		Eternal();
		Transform menu = SceneMenu<Menu_Gacha>( "Menu_Gacha" );
		GameObject footer = UI( "Footer", menu );
		// The navigation row lives in Footer, and the same Footer is handed to GachaMain as its
		// menu.
		Nav( footer.transform, "Back", "Character", "Collection", "Record", "Option" );
		GameObject dialogObject = UI( "Dialog", menu, typeof( AudioSource ) );
		Anim( dialogObject, 1f );
		GachaDialog dialog = dialogObject.AddComponent<GachaDialog>();
		// The gacha dialog is built here by hand, not by DialogObject, because it also needs an
		// icon, rarity images and a name parent holding NameText.
		dialog.DialogIconObject = UI( "DialogIcon", dialogObject.transform, typeof( DialogIcon ) );
		dialog.gachaEffect = sEffect;
		dialog.nameText = UI( "Name", dialogObject.transform );
		Label( dialog.nameText.transform, "NameText" );
		dialog.text = Label( dialogObject.transform, "Detail" );
		dialog.icon = Img( dialogObject.transform, "Icon" );
		dialog.rarityImage = Img( dialogObject.transform, "Rarity" );
		dialog.raritySprite = Sprites( 3 );
		Anim( UI( "Gacha_Blackback", menu ), 0.5f );

		GachaMain main = UI( "Gacha", menu ).AddComponent<GachaMain>();
		main.frame = UI( "Frame", menu );
		// Draw calls GachaMain.Push; SelectYes and SelectNo below call its select methods the same
		// way.
		Tap( main.frame.transform, "Draw", main.Push );
		main.buttonCover = UI( "ButtonCover", main.frame.transform );
		main.menu = footer;
		main.select = UI( "Select", menu );
		Tap( main.select.transform, "SelectYes", main.SelectCharacter );
		Tap( main.select.transform, "SelectNo", main.NotSelectCharacter );
		main.gachaAudio = Go( "GachaAudio", null, typeof( AudioSource ) ).AddComponent<GachaAudio>();
		// The roll clip is timed at 0 s and the appear clip at 1.5 s, the same length as the
		// Capsule animation built a few lines below.
		main.gachaAudio.audioData = new List<AudioData> { new AudioData { time = 0f, audioClip = Clip( "roll" ) }, new AudioData { time = 1.5f, audioClip = Clip( "appear" ) } };
		main.gachaAnimation = Go( "GachaAnimation" ).AddComponent<GachaAnimation>();
		main.gachaAnimation.gachaEffect = sEffect;
		main.gachaAnimation.item = Go( "GachaItem" ).AddComponent<GachaItem>();
		main.gachaAnimation.animationList = new List<Animation> { Anim( Go( "Capsule" ), 1.5f ) };
		main.moneyText = Label( menu, "Money" );
		main.remainingText = Label( menu, "Remaining" );
		// The NEW labels are children of the dialog, not of the menu.
		main.newText = Label( dialogObject.transform, "NewItem", "NEW" ).gameObject;
		main.newChara = Label( dialogObject.transform, "NewCharacter", "NEW CHARACTER" ).gameObject;
	}

	static void Option()
	{
		Eternal();
		Transform menu = SceneMenu<Menu_Option>( "Menu_Option" );
		Menu_Option option = menu.GetComponent<Menu_Option>();
		// Each toggle gets a named pair of sprites: sound, device mode and notifications.
		option.soundOn = new Sprite { name = "soundOn" }; option.soundOff = new Sprite { name = "soundOff" };
		option.mobail = new Sprite { name = "phone" }; option.tablet = new Sprite { name = "tablet" };
		option.canNotification = new Sprite { name = "notificationOn" }; option.canNotNotification = new Sprite { name = "notificationOff" };
		option.optionMenu = UI( "OptionMenu", menu );
		// Mute, Sensitivity, Notification and CreditButton are UI_Buttons under OptionMenu, with
		// no target.
		Nav( option.optionMenu.transform, "Mute", "Sensitivity", "Notification", "CreditButton" );
		option.modeText = Label( option.optionMenu.transform, "Mode" );
		// The credit panel carries CreditController and one CREDIT label.
		option.credit = UI( "Credit", menu, typeof( CreditController ) );
		Label( option.credit.transform, "Credits", "CREDIT" );
		Nav( menu, "Back", "Character", "Collection", "Gacha", "Record" );
	}

	static void Share()
	{
		CameraRig();
		// The player object is built again here, flagged with isShare.
		PlayerObject().isShare = true;
		Go( "ScreenShot", null, typeof( ScreenShot ) );
		Transform menu = SceneMenu<Menu_Shaer>( "Menu_Share" );
		Menu_Shaer share = menu.GetComponent<Menu_Shaer>();
		// The Back and ScreenShotButton buttons are built inside this list, so these two are
		// exactly what notPhotoObjects holds.
		share.notPhotoObjects = new List<GameObject> { Btn( menu, "Back" ).gameObject, Btn( menu, "ScreenShotButton" ).gameObject };
		// Image is added before ViewScreenshot because ViewScreenshot.SetScreenshot looks up the
		// Image on its own object.
		share.view = UI( "View", menu, typeof( Image ), typeof( ViewScreenshot ) );
		share.shareGuide = UI( "ShareGuide", menu );
		// The Yes and No buttons sit inside ShareGuide.
		Nav( share.shareGuide.transform, "YesButton", "NoButton" );
		share.newRecord = Label( menu, "NewRecord", "NEW RECORD" ).gameObject;
	}

	//--- prefabs -----------------------------------------------------------------------------

	public static void RegisterPrefabs()
	{
		// Each path passed to Host.Prefab is the name under which game code loads the object.
		Host.Prefab( "UIs/UI_Loading", () => UI( "UI_Loading", null, typeof( UI_Loading ) ) );
		Host.Prefab( "Effects/Touch", () => Go( "Touch" ) );
		// BGM_002 loops and SE_001 does not; SoundPrefab gives each the clip of the same name.
		SoundPrefab( "Sounds/BGM_002", true );
		SoundPrefab( "Sounds/SE_001", false );
		// sEffect is assigned before the other prefabs because most later builders, and the
		// scenes, put it into their effect fields.
		sEffect = Host.Prefab( "Prefab/Effect/Effect", () => Go( "Effect" ) );
		sItemEffect = Host.Prefab( "Prefab/Effect/ItemEffect", () => Go( "ItemEffect", null, typeof( ItemEffectController ) ) );
		sCoinCount = Host.Prefab( "Prefab/Effect/CoinCount", () =>
		{
			CoinCountEffect count = Go( "CoinCount" ).AddComponent<CoinCountEffect>();
			count.numberObj = Go( "Number", count.transform, typeof( SpriteRenderer ) ).transform;
			// One sprite more than Common.maxCoinPrice, so with a maxCoinPrice of 5 the list holds
			// six sprites, sprite0 to sprite5.
			count.number = Sprites( Common.maxCoinPrice + 1 );
			return count.gameObject;
		} );
		sMagicBar = Host.Prefab( "Prefab/Effect/MagicBar", () =>
		{
			MagicBar bar = Go( "MagicBar" ).AddComponent<MagicBar>();
			bar.bar = Go( "Bar", bar.transform ).transform;
			return bar.gameObject;
		} );

		// Each name becomes a model prefab under Common.characterModelPath, built by Model.
		foreach( string chara in new string[] { "chara01", "chara02", "chara03", "enemy01", "enemy02", "enemy03", "enemy04", "enemy05" } ) Model( chara );
		sReaper = Host.Prefab( "Prefab/Enemy/Reaper", () => Go( "Reaper", null, typeof( Animator ) ) );
		// The foreach variable is fresh on each pass, so each builder names its object after its
		// own item and not after the last one.
		foreach( string item in new string[] { "item01", "item02", "key" } ) Host.Prefab( Common.itemModelPath + item, () => Go( item ) );
		Host.Prefab( Common.obstaclePath + "Tree", () => Box( Go( "Tree", null, typeof( BlockController ) ) ) );
		Host.Prefab( Common.obstaclePath + "Rock", () => Box( Go( "Rock", null, typeof( BlockController ) ) ) );
		// Wind is the only obstacle with an AttackHit, with death type 9; Tree and Rock get a
		// BlockController instead.
		Host.Prefab( Common.obstaclePath + "Wind", () => { GameObject wind = Box( Go( "Wind" ) ); wind.AddComponent<AttackHit>().deathType = 9; return wind; } );
		Course();
		Enemies();
		Icons();
		Menus();
	}

	static void Course()
	{
		// The course pieces are kept in fields for CreateMap in Title.
		sFloor = Host.Prefab( Common.floorsPath + "Floor", () => Go( "Floor" ) );
		sRiver = Host.Prefab( Common.riverPath + "River", () =>
		{
			GameObject river = Go( "River", null, typeof( River ) );
			// The river box is 2 * LANES + 1 wide: with LANES at 2 it is 5 wide, from x -2.5 to
			// 2.5, inside the limits at x -3 and 3.
			river.AddComponent<BoxCollider>().size = new Vector3( CreateMap.LANES * 2 + 1, 0.2f, 0.8f );
			return river;
		} );
		// Wood and Lotus share one shape, a root holding a flat collider tagged Scaffolding.
		sWood = Host.Prefab( Common.riverPath + "Wood", () => Scaffold( "Wood" ) );
		sLotus = Host.Prefab( Common.riverPath + "Lotus", () => Scaffold( "Lotus" ) );
		sObstacle = Host.Prefab( Common.obstaclePath + "Obstacle", () => Go( "Obstacle", null, typeof( ObstacleController ) ) );
		sCoin = Host.Prefab( "Prefab/Map/Coin", () =>
		{
			// The coin gets a 0.8 box, and its three looks are separate objects passed to
			// CoinController.
			CoinController coin = Box( Go( "Coin" ) ).AddComponent<CoinController>();
			coin.copper = Go( "Copper" ); coin.silver = Go( "Silver" ); coin.gold = Go( "Gold" );
			return coin.gameObject;
		} );
		// Items and chests are tagged, like the player and the scaffolding.
		sItem = Host.Prefab( "Prefab/Map/ItemObject", () => { GameObject item = Box( Go( "ItemObject", null, typeof( ItemObjectController ) ) ); item.tag = "Item"; return item; } );
		sChest = Host.Prefab( "Prefab/Map/Chest", () =>
		{
			GameObject model = Go( "ChestModel" );
			Anim( model, 0.5f );
			// The chest model has a 0.5 s animation, and the chest's item animation clip is 1 s
			// long.
			ChestController chest = Box( Go( "Chest", null, typeof( AudioSource ) ) ).AddComponent<ChestController>();
			chest.tag = "Chest";
			chest.chest = model; chest.effect = sEffect; chest.itemEffect = sEffect;
			chest.openSE = Clip( "open" ); chest.hitSE = Clip( "hit" ); chest.itemAnima = new AnimationClip { length = 1f };
			return chest.gameObject;
		} );
	}

	static void Enemies()
	{
		// The arrow local is captured by the Bowman builder, so the Bowman prefab gets this arrow
		// as its attack object.
		GameObject arrow = Host.Prefab( "Prefab/Enemy/Arrow", () => { GameObject a = Attack( "Arrow", 6, typeof( AttackObjectController ) ); Anim( a, 0.5f ); return a; } );
		sBowman = Host.Prefab( Common.enemyPrefabPath + "Bowman", () => Enemy<Bowman>( "Bowman", arrow ).gameObject );
		GameObject slash = Host.Prefab( "Prefab/Enemy/Slash", () => Attack( "Slash", 5 ) );
		// This changes the collider on the object Host.Prefab returned, widening the 0.6 cube from
		// Attack to 2.8 by 1 by 0.8.
		slash.GetComponent<BoxCollider>().size = new Vector3( 2.8f, 1f, 0.8f );
		// The swordsman's attackEffect is set to the slash after Enemy has set it to sEffect, so
		// the slash wins.
		sSwordsman = Host.Prefab( Common.enemyPrefabPath + "Swordsman", () => { Swordsman s = Enemy<Swordsman>( "Swordsman", null ); s.attackEffect = slash; return s.gameObject; } );
		GameObject homingMagic = Host.Prefab( "Prefab/Enemy/HomingMagic", () => Attack( "HomingMagic", 3, typeof( HomingMagic ), typeof( AudioSource ) ) );
		sHoming = Host.Prefab( Common.enemyPrefabPath + "HomingMagician", () =>
		{
			HomingMagician m = Enemy<HomingMagician>( "HomingMagician", homingMagic );
			m.magicSquare = sEffect; m.magicBar = sMagicBar; m.attackEffect02 = sEffect; m.chant = Clip( "chant" );
			return m.gameObject;
		} );
		// Death type 0 means Attack adds no AttackHit to LineMagic.
		GameObject lineMagic = Host.Prefab( "Prefab/Enemy/LineMagic", () => Attack( "LineMagic", 0, typeof( LineMagic ) ) );
		sLine = Host.Prefab( Common.enemyPrefabPath + "LineMagician", () =>
		{
			LineMagician m = Enemy<LineMagician>( "LineMagician", lineMagic );
			m.magicSquare = sEffect; m.magicBar = sMagicBar; m.warningEffect = sEffect;
			return m.gameObject;
		} );
		GameObject decision = Host.Prefab( "Prefab/Enemy/Decision", () => Attack( "Decision", 4 ) );
		// Magic itself has no collider; it carries the Decision prefab, which has the hit with
		// death type 4.
		GameObject magic = Host.Prefab( "Prefab/Enemy/Magic", () => { Magic m = Go( "Magic", null, typeof( AudioSource ) ).AddComponent<Magic>(); m.decision = decision; return m.gameObject; } );
		sRange = Host.Prefab( Common.enemyPrefabPath + "RangeMagician", () =>
		{
			RangeMagician m = Enemy<RangeMagician>( "RangeMagician", magic );
			m.magicSquare = sEffect; m.magicionSquare = sEffect; m.magicBar = sMagicBar;
			// Five target offsets: the centre and the four unit steps left, right, forward and
			// back.
			m.targetPosition = new List<Vector3> { Vector3.zero, Vector3.left, Vector3.right, Vector3.forward, Vector3.back };
			return m.gameObject;
		} );
	}

	/// <summary>The icons that the select, collection and result screens copy, with their buttons.</summary>
	static void Icons()
	{
		sCharaIcon = Host.Prefab( "Prefab/CharacterSelect/CharacterIcon", () =>
		{
			// Each icon prefab wires its own Button to its Push method, as the prefab file would.
			ViewCharacterIcon view = UI( "CharacterIcon", null, typeof( Button ) ).AddComponent<ViewCharacterIcon>();
			view.selectText = Label( view.transform, "Select", "SELECT" ).gameObject;
			view.nameplate = Label( view.transform, "Nameplate" ).gameObject;
			view.icon = Img( view.transform, "Icon" ).gameObject;
			view.Question = new Sprite { name = "Question" };
			view.newIcon = UI( "New", view.transform );
			view.rarityImage = Img( view.transform, "Rarity" );
			// The rarity icons each get three sprites, like the views in CharacterView and Gacha.
			view.raritySprite = Sprites( 3 );
			view.GetComponent<Button>().onClick.AddListener( view.Push );
			return view.gameObject;
		} );
		sCategoryButton = Host.Prefab( "Prefab/Collection/CategoryButton", () =>
		{
			CategoryButton button = UI( "CategoryButton", null, typeof( Button ) ).AddComponent<CategoryButton>();
			button.nameText = Label( button.transform, "Name" );
			button.percentageText = Label( button.transform, "Percentage" );
			button.newIcon = UI( "New", button.transform );
			button.GetComponent<Button>().onClick.AddListener( button.Push );
			return button.gameObject;
		} );
		sItemIcon = Host.Prefab( "Prefab/Collection/ItemIcon", () =>
		{
			ItemsView view = UI( "ItemIcon", null, typeof( Button ) ).AddComponent<ItemsView>();
			UI( "Back_Board", view.transform );
			view.icon = Img( view.transform, "Icon" ).gameObject;
			view.nameplate = Label( view.transform, "Nameplate" ).gameObject;
			view.text = Label( view.transform, "Count" );
			view.rarityImage = Img( view.transform, "Rarity" );
			view.rarity = view.rarityImage.gameObject;
			view.raritySprite = Sprites( 3 );
			view.newIcon = UI( "New", view.transform );
			view.GetComponent<Button>().onClick.AddListener( view.Push );
			return view.gameObject;
		} );
		// The result icon has only a Button and an Icon image and no view component.
		sResultIcon = Host.Prefab( "Prefab/Result/ItemIcon", () =>
		{
			GameObject icon = UI( "ItemIcon", null, typeof( Button ) );
			Img( icon.transform, "Icon" );
			return icon;
		} );
	}

	/// <summary>The menus and dialogs that MenuManager creates from UIs/.</summary>
	static void Menus()
	{
		// The pause menu's Back button uses the BACK type and no target.
		Host.Prefab( "UIs/Menu_Pause", () =>
		{
			GameObject menu = UI( "Menu_Pause", null, typeof( Menu_Pause ) );
			Label( menu.transform, "Paused", "PAUSE" );
			Btn( menu.transform, "Back", ButtonController.ButtonType.BACK );
			return menu;
		} );
		Host.Prefab( "UIs/Menu_Result", () =>
		{
			Transform menu = UI( "Menu_Result", null, typeof( Menu_Result ) ).transform;
			// Two Start buttons again, told apart by target: "click Start Title" or "click Start
			// Share".
			Btn( menu, "Start", ButtonController.ButtonType.NONE, "Title" );
			Btn( menu, "Start", ButtonController.ButtonType.NONE, "Share" );
			Label( menu, "Score" ).gameObject.AddComponent<ScoreViewController>().isPreviousScore = true;
			Label( menu, "Best" ).gameObject.AddComponent<ScoreViewController>().isPersonalBastView = true;
			AcquisitionList list = UI( "Items", menu ).AddComponent<AcquisitionList>();
			list.icon = sResultIcon;
			Dialog dialog = DialogObject( menu, list.gameObject );
			Tap( dialog.transform, "Close", dialog.DeleteResultDialog );
			// The result dialog starts inactive, and AcquisitionList gets a reference to it.
			dialog.gameObject.SetActive( false );
			list.dialog = dialog.gameObject;

			AdvertisingController ads = UI( "Ads", menu ).AddComponent<AdvertisingController>();
			ads.Warning = Label( ads.transform, "Warning", "OFFLINE" ).gameObject;
			// Tap returns the Button, and its object becomes unityAdsButton, the parent of
			// FirstIcon and AdsEffect.
			ads.unityAdsButton = Tap( ads.transform, "AdsButton", ads.Push ).gameObject;
			UI( "FirstIcon", ads.unityAdsButton.transform );
			UI( "AdsEffect", ads.unityAdsButton.transform ).AddComponent<AdsCoinEffects>().addCoinEffects = new List<GameObject> { sEffect };

			ReviewsInduction review = UI( "Review", menu ).AddComponent<ReviewsInduction>();
			Label( review.transform, "Request", "REVIEW?" );
			Tap( review.transform, "ReviewYes", review.PushYes );
			Tap( review.transform, "ReviewNo", review.PushNo );
			review.warnig = Label( review.transform, "ReviewWarning", "OFFLINE" ).gameObject;
			// The review warning starts hidden, while the ads warning is left active.
			review.warnig.SetActive( false );
			return menu.gameObject;
		} );
		Host.Prefab( "UIs/" + GameDebug.DEBUG_MENU_NAME, () =>
		{
			GameObject menu = UI( GameDebug.DEBUG_MENU_NAME, null, typeof( Menu_Debug ) );
			// Each debug command is a UI_Button with no target, under the debug menu.
			Nav( menu.transform, "Clear", "AddCoin", "AddKey", "AddAllChara", "ColliderOn", "ColliderOff", "Reload" );
			return menu;
		} );
		DialogPrefab<UI_Dialog>( "Dialog_Common" );
		// The purchase dialog also gets a URL and an extra Agreement01 button.
		DialogPrefab<UI_Dialog_Purchase>( "Dialog_Purchase", d => { d.URL = "http://localhost/agreement"; Btn( d.transform, "Agreement01" ); } );
		DialogPrefab<UI_Dialog_Quit>( "Dialog_Quit" );
		DialogPrefab<UI_DialogTutorial>( "Dialog_Tutorial" );
	}

	//--- parts -------------------------------------------------------------------------------

	static void DialogPrefab<T>( string name, Action<T> extra = null ) where T : UI_Dialog
	{
		Host.Prefab( "UIs/" + name, () =>
		{
			// Every dialog prefab gets a Message label and two button sets: Locator1 holds OK, and
			// Locator2 holds Yes and No.
			T dialog = UI( name, null ).AddComponent<T>();
			dialog.Message = Label( dialog.transform, "Message" );
			dialog.Locator1 = new Transform[] { Btn( dialog.transform, "OK" ).transform };
			dialog.Locator2 = new Transform[] { Btn( dialog.transform, "Yes" ).transform, Btn( dialog.transform, "No" ).transform };
			// The extra step runs after Message and the locators are set, so it can add children
			// next to them.
			if( extra != null ) extra( dialog );
			return dialog.gameObject;
		} );
	}

	/// <summary>The item dialog of the collection and result screens.</summary>
	static Dialog DialogObject( Transform parent, GameObject frame )
	{
		// Shared by CollectionDetails and Menu_Result, with a 0.5 s animation and the caller's
		// frame object.
		Dialog dialog = UI( "Dialog", parent, typeof( AudioSource ) ).AddComponent<Dialog>();
		Anim( dialog.gameObject, 0.5f );
		dialog.DialogIconObject = UI( "DialogIcon", dialog.transform, typeof( DialogIcon ) );
		dialog.frame = frame;
		dialog.gachaEffect = sEffect;
		dialog.nameText = Label( dialog.transform, "Name" ).gameObject;
		dialog.text = Label( dialog.transform, "Detail" );
		return dialog;
	}

	static PlayerController PlayerObject()
	{
		// The player gets a 0.8 box, a Rigidbody and an AudioSource, and is tagged Player so it
		// can be told apart from enemies and items.
		GameObject go = Box( Go( "Player", null, typeof( AudioSource ), typeof( Rigidbody ) ) );
		go.tag = "Player";
		PlayerController player = go.AddComponent<PlayerController>();
		player.junpSE = Clip( "jump" ); player.dieRiverSE = Clip( "river" );
		// Every death effect is the same placeholder effect prefab.
		player.dieEffectRiver = player.dieEffectMagicThunder = player.dieEffectMagicFlame = sEffect;
		player.dieEffectArrow = player.dieEffectSlash = player.dieEffectCommon = sEffect;
		player.addCoinEffect = sEffect; player.addItemEffect = sItemEffect; player.addCoinCount = sCoinCount;
		player.targetIcon = sEffect; player.keyEmotion = sEffect;
		return player;
	}

	/// <summary>A character model: Root/CenterRoot for effects, an Animator, a skin and blinking.</summary>
	static void Model( string name )
	{
		Host.Prefab( Common.characterModelPath + name, () =>
		{
			GameObject go = Go( name, null, typeof( Animator ), typeof( Blink ) );
			// CenterRoot is nested under Root, giving the path Root/CenterRoot.
			Go( "CenterRoot", Go( "Root", go.transform ).transform );
			Go( "Body", go.transform, typeof( SkinnedMeshRenderer ) );
			// The SwordCollider child has a 0.3 s animation and no collider.
			Anim( Go( "SwordCollider", go.transform ), 0.3f );
			return go;
		} );
	}

	static T Enemy<T>( string name, GameObject attackObject ) where T : EnemyContoroller
	{
		T enemy = Go( name, null, typeof( AudioSource ) ).AddComponent<T>();
		// Sets the fields that every enemy type shares; callers then fill the fields of their own
		// type.
		enemy.attackEffect = sEffect;
		enemy.attackObject = attackObject;
		// The sound clip is named after the enemy, for example "Bowman".
		enemy.SE = Clip( name );
		return enemy;
	}

	/// <summary>An attack that ends the run with its death type on touching the player (0: none).</summary>
	static GameObject Attack( string name, int deathType, params Type[] types )
	{
		GameObject go = Go( name, null, types );
		// The 0.6 cube replaces the 0.8 set by Box, so attacks hit from a smaller area than the
		// bodies they come from.
		Box( go ).GetComponent<BoxCollider>().size = Vector3.one * 0.6f;
		go.AddComponent<Rigidbody>();
		// Only a death type above 0 adds an AttackHit.
		if( deathType > 0 ) go.AddComponent<AttackHit>().deathType = deathType;
		return go;
	}

	static GameObject Scaffold( string name )
	{
		GameObject go = Go( name );
		// The flat collider and the tag go on the Scaffolding child, not on the Wood or Lotus
		// root.
		Flat( Go( "Scaffolding", go.transform, typeof( Scaffolding ) ) ).tag = "Scaffolding";
		return go;
	}

	static void SoundPrefab( string path, bool loop )
	{
		Host.Prefab( path, () =>
		{
			// The object name drops the folder, so "Sounds/BGM_002" gives "BGM_002", which also
			// names the clip.
			GameObject go = Go( path.Substring( "Sounds/".Length ), null, typeof( AudioSource ) );
			go.GetComponent<AudioSource>().loop = loop;
			go.GetComponent<AudioSource>().clip = Clip( go.name );
			go.AddComponent<Sound>();
			return go;
		} );
	}

	static void Eternal()
	{
		// The BGM object sits under an EternalObjects root, loops, and plays at half volume.
		GameObject bgm = Go( "BGM", Go( "EternalObjects" ).transform, typeof( AudioSource ) );
		bgm.GetComponent<AudioSource>().loop = true;
		bgm.AddComponent<BGM>().volume = 0.5f;
	}

	static void CameraRig()
	{
		// The camera sits under a CameraController root and is tagged MainCamera.
		GameObject camera = Go( "Main Camera", Go( "CameraController" ).transform, typeof( Camera ) );
		camera.tag = "MainCamera";
	}

	/// <summary>The scene's canvas (a MenuManager copy that hands its menu over) with its menu.</summary>
	static Transform SceneMenu<T>( string menuName ) where T : Menu
	{
		// Each scene builds its own MenuManager canvas and its menu as a child.
		GameObject canvas = Go( "MenuManager", null, typeof( RectTransform ), typeof( Canvas ) );
		canvas.AddComponent<MenuManager>();
		return UI( menuName, canvas.transform, typeof( T ) ).transform;
	}

	static void Nav( Transform parent, params string[] names )
	{
		// Each name becomes a UI_Button with no type and an empty target.
		foreach( string name in names ) Btn( parent, name );
	}

	static UI_Button Btn( Transform parent, string name, ButtonController.ButtonType type = ButtonController.ButtonType.NONE, string target = "" )
	{
		// The UI_Button object also carries an Image, a CanvasRenderer and a Button, and
		// SetUpOnAwake is set on it.
		UI_Button button = UI( name, parent, typeof( Image ), typeof( CanvasRenderer ), typeof( Button ) ).AddComponent<UI_Button>();
		button.SetUpOnAwake = true;
		button.Type = type;
		button.TargetName = target;
		// The target goes into the label after the name, as in "Start Gacha"; an empty target
		// trims down to the name alone, as in "Back".
		Label( button.transform, "Label", ( name + " " + target ).Trim() );
		return button;
	}

	/// <summary>A button whose click the scene file wires to a method.</summary>
	static Button Tap( Transform parent, string name, UnityAction action )
	{
		// Unlike Btn, this makes a plain Button with no UI_Button, whose only listener is the
		// given method.
		Button button = UI( name, parent, typeof( Image ) ).AddComponent<Button>();
		button.onClick.AddListener( action );
		Label( button.transform, "Label", name );
		return button;
	}

	static Text Label( Transform parent, string name, string text = "" )
	{
		// Labels are empty unless text is given.
		Text label = UI( name, parent ).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Img( Transform parent, string name ) { return UI( name, parent ).AddComponent<Image>(); }

	static GameObject UI( string name, Transform parent, params Type[] types )
	{
		// RectTransform is given when the object is created, so it is there before the other
		// components are added.
		GameObject go = Go( name, parent, typeof( RectTransform ) );
		foreach( Type type in types ) go.AddComponent( type );
		return go;
	}

	static GameObject Go( string name, Transform parent = null, params Type[] types )
	{
		// With SetParent(parent, false) the local position stays as built, not the world position.
		GameObject go = new GameObject( name, types );
		if( parent != null ) go.transform.SetParent( parent, false );
		return go;
	}

	static GameObject Box( GameObject go )
	{
		// A 0.8 cube centred on the object, spanning -0.4 to 0.4 on each axis.
		go.AddComponent<BoxCollider>().size = Vector3.one * 0.8f;
		return go;
	}

	/// <summary>A box at the ground, under the flying attacks: logs and the move limits.</summary>
	static GameObject Flat( GameObject go )
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		// The box spans y from -0.4 to -0.2, the bottom of a Box-sized cube.
		box.center = new Vector3( 0, -0.3f, 0 );
		box.size = new Vector3( 0.8f, 0.2f, 0.8f );
		return go;
	}

	static Animation Anim( GameObject go, float length )
	{
		Animation anim = go.AddComponent<Animation>();
		// The clip is set but not played on start; its length is the only timing it has.
		anim.playAutomatically = false;
		anim.clip = new AnimationClip { name = go.name, length = length };
		return anim;
	}

	/// <summary>
	/// Every clip is named as asked and lasts 0.5 s.
	/// </summary>
	static AudioClip Clip( string name ) { return new AudioClip { name = name, length = 0.5f }; }

	static List<Sprite> Sprites( int count )
	{
		List<Sprite> sprites = new List<Sprite>();
		// Sprites are named sprite0, sprite1 and so on up to count - 1; a count of 0 gives an
		// empty list.
		for( int i = 0; i < count; i++ ) sprites.Add( new Sprite { name = "sprite" + i } );
		return sprites;
	}
}
