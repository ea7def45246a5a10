/*
 * Keeps a registry of menus keyed by name, a current and a previous menu, and the shared UI scale.
 * GetMenu looks a name up in the registry and can build the menu with CreateUI, which loads a
 * prefab from Resources, parents it, scales it and passes it to CallResolutionAdjustments.
 * BootMenu and BootChildMenu move the shown menu into the previous slot, and TerminateMenu pops it
 * back. The dialog helpers disable the current menu and then show a named UI_Dialog. Initialize
 * must create sMenuList before GetMenu or TerminateMenu run, and sScale stays (0,0) until
 * ResolutionAdjustment runs from Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace EvvaRio
{
	/// <summary>
	/// The menu fields are static, so every instance of this class shares one registry, one current
	/// and previous menu, and one scale.
	/// </summary>
	public class MenuManager : EL_Singleton<MenuManager>
	{
		/// <summary>
		/// For example, "Dialog_Quit" becomes "UIs/Dialog_Quit", which Resources.Load resolves
		/// under a Resources folder.
		/// </summary>
		private const string									UI_RESOURCE_PATH_FORMAT = "UIs/{0}";				// UIのPrefabが置かれているパス.
		
		/// <summary>
		/// エスケープボタン.  
		/// </summary>
		private ButtonController mEscape;
		
		/// <summary>
		/// 現在のメニュー.								
		/// </summary>
		private static Menu sCurrentMenu;
		
		/// <summary>
		/// 過去のメニュー.	
		/// </summary>
		private static Menu sPreviousMenu;
		
		/// <summary>
		/// ローディング中のUI.							
		/// </summary>
		private static UI_Loading sLoadingUI;
		
		/// <summary>
		/// UI一覧(File名で検索する)
		/// </summary>
		private static Dictionary<string, Menu> sMenuList;
		
		/// <summary>
		/// サイズの拡縮率.
		/// </summary>
		private static Vector2 sScale;
		
		/// <summary>
		/// UI操作中フラグ
		/// </summary>
		private bool mIsOperation;											
				
		//----------------------------------------------
		// [メニューシーン以外]
		//	ダイアログの名前
		//----------------------------------------------
		/// <summary>
		/// ゲーム終了の確認ダイアログの名前.
		/// </summary>
		public string DIALOG_QUIT_NAME = "Dialog_Quit";
		/// <summary>
		/// 共通の確認ダイアログの名前.
		/// </summary>
		public string DIALOG_COMMON_NAME = "Dialog_Common";
		/// <summary>
		/// アイテム購入用確認ダイアログの名前.
		/// </summary>
		public string DIALOG_PURCHASE_NAME = "Dialog_Purchase";

		/// <summary>
		/// This is the highest screen height ResolutionAdjustment keeps; taller screens are scaled
		/// down to it.
		/// </summary>
		public static float target = 960f;

		/// <summary>
		/// This is the reference size that the final width and height are divided by to get sScale.
		/// </summary>
		public static Vector2 BASE_SCREEN_SIZE = new Vector2( 640, 1136 );							

		/// <summary>
    	/// UI操作中か確認.
    	/// </summary>
		public bool IsOperation()
		{
			return mIsOperation;
		}

		/// <summary>
    	/// UI操作中かフラグを設定する.
    	/// </summary>
		public void SetOperation( bool iEnable )
		{
			mIsOperation = iEnable;
		}

		/// <summary>
    	/// 操作している対象のカメラを取得.
    	/// </summary>
		public Camera GetUICamera()
		{
			// The camera is taken from a Canvas on this same GameObject; with no Canvas the result
			// is null.
			Canvas wReturn = gameObject.GetComponent<Canvas>();
			if ( wReturn == null )
			{
				return null;
			}
			
			return wReturn.worldCamera;
		}

		/// <summary>
    	/// ブートメニュー(引数はメニュー名)
    	/// </summary>
		public static bool BootMenu( string iMenuName )
		{
			//前のメニュー(表示中のメニュー)を記憶する.
			Menu wPrevious = sCurrentMenu != null ? sCurrentMenu : sPreviousMenu;

			// The current and previous menus change only once the menu is made and is not the shown one.
			Menu wMenu = GetMenu<Menu>( iMenuName, true );
			// GetMenu returns null when the prefab is not found or has no Menu component, and the
			// menu fields are left unchanged.
			if ( wMenu == null )
			{
				GameDebug.LogError( "Error: Fail Create Menu: " + iMenuName );
				return false;
			}
			
			// Booting the menu that is already shown (or the remembered previous one, when none is
			// current) is refused.
			if ( wMenu.Equals( wPrevious ) )
			{
				GameDebug.Log( "Ignore booting" );
				return false;
			}

			//現在のメニューを更新する.
			sPreviousMenu = wPrevious;
			// sMenuList already holds this menu from GetMenu; the write below just re-stores it
			// under the same name.
			sCurrentMenu = wMenu;

			//メニューの起動.
			sCurrentMenu.BootMenu( sPreviousMenu );

			//メニューリストに追加.
			sMenuList[ iMenuName ] = sCurrentMenu;

			return true;
		}
		
		/// <summary>
    	/// 子供のブートメニュー.
    	/// </summary>
		public static bool BootChildMenu( string iMenuName )
		{
			//前のメニュー(表示中のメニュー)を記憶する.
			Menu wPrevious = sCurrentMenu != null ? sCurrentMenu : sPreviousMenu;

			// As in BootMenu, a failed call leaves the current and previous menus as they are.
			Menu wMenu = GetMenu<Menu>( iMenuName, true );
			if (  wMenu == null )
			{
				Debug.LogError( "Error: Fail Create ChildMenu: " + iMenuName);
				return false;
			}

			// A child needs a shown or remembered menu to attach to, so with both empty the call
			// fails.
			if ( wPrevious == null )
			{
				Debug.LogError( "Error: Fail Create ChildMenu: Parent is disable" );
				return false;
			}

			if ( wMenu.Equals( wPrevious ) )
			{
				Debug.Log( "Ignore booting itself as a child" );
				return false;
			}

			//現在のメニューを更新する.
			sPreviousMenu = wPrevious;
			sCurrentMenu = wMenu;

			//自分を前のメニューの子供として設定し、その後メニュー起動.
			sCurrentMenu.BootChild( sPreviousMenu );

			//メニューリストに追加.
			sMenuList[ iMenuName ] = sCurrentMenu;
			return true;
		}

		/// <summary>
    	/// UIを作る.
    	/// </summary>
		public static T_TYPE CreateUI<T_TYPE>( string iName ) where T_TYPE : Component
		{
			// Menus created this way become children of the singleton's own transform.
			return CreateUI <T_TYPE> ( MenuManager.GetInstance().transform, iName );
		}		
		
		/// <summary>
    	/// UIを作る.
    	/// </summary>
		public static T_TYPE CreateUI<T_TYPE>( Transform iParent, string iName ) where T_TYPE : Component
		{
			//UIの名前から、UIのPrefabパスを作る.
			string wPath = CreatePath( iName );

			//Resourcesフォルダから、UIのPrefabを作る.
			GameObject wCache = Resources.Load( wPath ) as GameObject;
			// Resources.Load returns null for a missing path, and `as` gives null for an asset
			// that is not a GameObject.
			if ( wCache == null )
			{
				Debug.Log( "Resource is Nothing: " + wPath );
				return null;
			}

			GameObject wObject = GameObject.Instantiate<GameObject>( wCache );
			wObject.transform.name = iName;

			//親を設定し、位置の初期化.
			wObject.transform.SetParent( iParent );
			wObject.transform.localPosition = wCache.transform.localPosition;
			wObject.transform.localRotation = wCache.transform.localRotation;
			// Scale comes from sScale, not the prefab, so a UI created before ResolutionAdjustment
			// gets (0,0,1).
			wObject.transform.localScale = new Vector3( sScale.x, sScale.y, 1 );

			//解像度の設定.
			CallResolutionAdjustments( wObject.GetComponent<RectTransform>() );

			// This returns null if the prefab root has no T_TYPE component, even though the object
			// has been instantiated.
			return wObject.GetComponent<T_TYPE>();
		}
		
		/// <summary>
    	/// ローディング用のUI召還.
    	/// </summary>
		public static void StartLoadingUI()
		{
			// The loading UI is moved under the ScreenFade singleton, and SetAsLastSibling draws
			// it after that parent's other children.
			sLoadingUI = CreateUI<UI_Loading>( "UI_Loading" );
			sLoadingUI.transform.SetParent( ScreenFade.GetInstance().transform );
			sLoadingUI.transform.localPosition = Vector3.zero;
			sLoadingUI.transform.localRotation = Quaternion.identity;
			sLoadingUI.transform.localScale = new Vector3( sScale.x, sScale.y, 1 );
			sLoadingUI.transform.SetAsLastSibling();
		}
		
		/// <summary>
    	/// ローディングUI削除.
    	/// </summary>
		public static void FinishLoadingUI()
		{
			// After the first call the field is null, so a repeated call does nothing.
			if ( sLoadingUI != null )
			{
				sLoadingUI.Terminate();
				sLoadingUI = null;
			}
		}		
		
		/// <summary>
    	/// OKorキャンセルダイアログ呼び出し.
    	/// </summary>
		public static bool BootCommonDialogYesNo( GameObject iCallBackObject, string iMessage )
		{
			return BootCommonDialog( DialogType.YESNO, iCallBackObject, iMessage );
		}

		/// <summary>
    	/// OKorキャンセルダイアログ呼び出し.
    	/// </summary>
		public static bool BootCommonDialogOK( GameObject iCallBackObject, string iMessage )
		{
			return BootCommonDialog( DialogType.OK, iCallBackObject, iMessage );
		}	

		/// <summary>
    	/// OKorキャンセルダイアログ呼び出し.
    	/// </summary>
		public static bool BootCommonDialog( DialogType iType, GameObject iCallBackObject, string iMessage )
		{
			// The current menu is disabled before the dialog is fetched, so it is already disabled
			// when a false return follows.
			if ( sCurrentMenu != null )
			{
				sCurrentMenu.SetEnable( false );
			}

			//シーン最下層用のOKorキャンセルダイアログをメニューマネージャから取り出す.
			UI_Dialog wDialog = MenuManager.GetMenu<UI_Dialog>( MenuManager.GetInstance().DIALOG_COMMON_NAME, true );
			if ( wDialog == null )
			{
				return false;
			}

			if ( !wDialog.SetUp( iType, iCallBackObject, iMessage ) )
			{
				return false;
			}

			//親のメニューを設定し、起動.
			Menu wParent = iCallBackObject != null ? iCallBackObject.GetComponent<Menu>() : null;
			// The dialog is booted directly, so sCurrentMenu and sPreviousMenu are not changed by
			// showing it. Its parent is the Menu on the callback object, or null if it has none.
			wDialog.BootMenu( wParent );

			wDialog.SetEscape( true );
			return true;
		}

		/// <summary>
    	/// OKorキャンセルダイアログ呼び出し.
    	/// </summary>
		public static bool BootPurchaseDialogYesNo( GameObject iCallBackObject, string iMessage )
		{
			return BootPurchaseDialog( DialogType.YESNO, iCallBackObject, iMessage );
		}

		/// <summary>
    	/// OKorキャンセルダイアログ呼び出し.
    	/// </summary>
		public static bool BootPurchaseDialogOK( GameObject iCallBackObject, string iMessage )
		{
			return BootPurchaseDialog( DialogType.OK, iCallBackObject, iMessage );
		}	

		/// <summary>
    	/// 確認ダイアログ呼び出し.
    	/// </summary>
		public static bool BootPurchaseDialog( DialogType iType, GameObject iCallBackObject, string iMessage )
		{
			// A null callback only logs an error; the dialog is still set up and booted with a
			// null parent.
			if ( iCallBackObject == null )
			{
				Debug.LogError( "Set Call Object!" );
			}
			
			if ( sCurrentMenu != null )
			{
				sCurrentMenu.SetEnable( false );
			}

			//シーン最下層用のOKorキャンセルダイアログをメニューマネージャから取り出す.
			UI_Dialog wDialog = MenuManager.GetMenu<UI_Dialog>( MenuManager.GetInstance().DIALOG_PURCHASE_NAME, true );
			if ( wDialog == null )
			{
				return false;
			}

			if ( !wDialog.SetUp( iType, iCallBackObject, iMessage ) )
			{
				return false;
			}

			//親のメニューを設定し、起動.
			Menu wParent = iCallBackObject != null ? iCallBackObject.GetComponent<Menu>() : null;
			wDialog.BootMenu( wParent );

			wDialog.SetEscape( true );
			return true;
		}
		
		/// <summary>
		/// No create flag is passed, so this never instantiates the dialog, though an unknown name
		/// still gets a null slot in sMenuList.
		/// </summary>
		public static bool IsBootPurchaseDialog()
		{
			//シーン最下層用のOKorキャンセルダイアログをメニューマネージャから取り出す.
			UI_Dialog wDialog = MenuManager.GetMenu<UI_Dialog>( MenuManager.GetInstance().DIALOG_PURCHASE_NAME );
			return wDialog != null && wDialog.IsBoot();
		}
		
		/// <summary>
    	/// ゲーム終了の確認ダイアログ呼び出し.
    	/// </summary>
		public static bool BootQuitDialogYesNo( GameObject iCallBackObject, string iMessage )
		{
			return BootQuitDialog( DialogType.YESNO, iCallBackObject, iMessage );
		}
		
		/// <summary>
    	/// ゲーム終了の確認ダイアログ呼び出し.
    	/// </summary>
		public static bool BootQuitDialogOK( GameObject iCallBackObject, string iMessage )
		{
			return BootQuitDialog( DialogType.OK, iCallBackObject, iMessage );
		}			

		/// <summary>
    	/// ゲーム終了の確認ダイアログ呼び出し.
    	/// </summary>
		public static bool BootQuitDialog( DialogType iType, GameObject iCallBackObject, string iMessage )
		{
			if ( iCallBackObject == null )
			{
				Debug.LogError( "Set Call Object!" );
			}
			
			if ( sCurrentMenu != null )
			{
				sCurrentMenu.SetEnable( false );
			}
		
			//シーン最下層用のOKorキャンセルダイアログをメニューマネージャから取り出す.
			UI_Dialog wDialog = MenuManager.GetMenu<UI_Dialog>( MenuManager.GetInstance().DIALOG_QUIT_NAME, true );
			if ( wDialog == null )
			{
				return false;
			}

			if ( !wDialog.SetUp( iType, iCallBackObject, iMessage ) )
			{
				return false;
			}
			
			// Unlike the common and purchase dialogs, this one is set up but not booted here, and
			// escape is turned off.
			wDialog.SetEscape( false );
			return true;
		}
			
    	/// <summary>
    	/// [メニューシーン以外]エスケープキー対応.	
    	/// </summary>
    	public void Escape()
    	{
    		// Matching menus are copied out first because OnButtonPressed may change sMenuList,
    		// and changing a Dictionary while a foreach walks it throws InvalidOperationException.
    		Menu[] wMenuList = new Menu[ sMenuList.Count ];

    		int wCount = 0;
    		foreach ( Menu wMenu in sMenuList.Values )
    		{
    			if ( wMenu == null )
    			{
    				continue;
    			}
    			
    			//起動中のメニューか調べる.
    			if ( !wMenu.IsBoot() )
    			{
    				continue;
    			}
    			
    			//画面に表示されている(メニュー自体が見えていない状態でなく、名前も表記できる状態)メニューか調べる.
    			if ( !wMenu.IsEnable() )
    			{
    				continue;
    			}

    			wMenuList[ wCount ] = wMenu;
    			wCount++;
    		}

    		wCount = 0;

    		// The array has one slot per registry entry, so slots past the collected menus stay
    		// null and are skipped.
    		for ( ; wCount < wMenuList.Length; wCount++ )
    		{
    			if ( wMenuList[ wCount ] == null )
    			{
    				continue;
    			}
				// Each shown menu receives the ButtonController found on this GameObject in
				// Initialize, as if that button were pressed.
				wMenuList[ wCount ].OnButtonPressed( mEscape );
    		}
    	}
    	
    	/// <summary>
    	/// メニュー取得.	
    	/// </summary>
		public static T_TYPE GetMenu<T_TYPE>( string iName ) where T_TYPE : Menu
		{
			return GetMenu<T_TYPE>( iName, false );
		}

    	/// <summary>
    	/// メニュー取得.
    	/// </summary>
		public static T_TYPE GetMenu<T_TYPE>( string iName, bool iCreate ) where T_TYPE : Menu
		{
			//未登録の場合は枠を追加.
			if ( !sMenuList.ContainsKey( iName ) )
			{
				// Every lookup of an unknown name leaves a null entry, so the registry also grows
				// from plain queries.
				sMenuList.Add( iName, null );
			}
			
			Menu wMenu = sMenuList[ iName ];
			if ( wMenu == null && iCreate )
			{
				wMenu = CreateUI<Menu>( iName );
				sMenuList[ iName ] = wMenu;
			}
		
			// If the stored menu is not a T_TYPE the result is null, but the entry stays in the
			// registry.
			return wMenu as T_TYPE;
		}

    	/// <summary>
    	/// メニューの登録.
    	/// </summary>
		public void RegisterMenu( Menu iMenu )
		{
			// The dictionary is created here too, for a menu registered before Initialize has run.
			if ( sMenuList == null )
			{
				sMenuList = new Dictionary<string, Menu>();
			}
			
			// 前のメニュー(表示中のメニュー)を記憶する.
			sPreviousMenu = sCurrentMenu;
			
			// 現在のメニューを更新する.
			sCurrentMenu = iMenu;
			
			//親を登録しているメニューに設定する.
			iMenu.SetParent( sPreviousMenu );

			// When sScale is still zero the scale becomes (0,0,1), and CallResolutionAdjustments
			// does nothing.
			iMenu.transform.localScale = new Vector3( sScale.x, sScale.y, 1 );
			CallResolutionAdjustments( iMenu.gameObject.GetComponent<RectTransform>() );
			
			// A second menu with the same GameObject name replaces the first entry.
			if ( sMenuList.ContainsKey( iMenu.name ) )
			{
				sMenuList[ iMenu.name ] = iMenu;
				return;
			}
			
			sMenuList.Add( iMenu.name, iMenu );
		}				
		
    	/// <summary>
    	/// メニューの登録解除.
    	/// </summary>
		public void TerminateMenu( string iName )
		{
			//登録していない名前の場合は終了.
			if ( !sMenuList.ContainsKey( iName ) )
			{
				return;
			}
			
			// Pops one level only when the current menu is the one closed.
			if ( sCurrentMenu != null && sCurrentMenu.name == iName )
			{
				// Example: with A shown, then B, then C, closing C makes B current and B's parent
				// the previous menu. Closing a menu that is not current only removes its entry.
				sCurrentMenu = sPreviousMenu;
				sPreviousMenu = sPreviousMenu != null ? sPreviousMenu.GetParent() : null;
			}
			sMenuList.Remove( iName );
		}	
		
		/// <summary>
    	/// 終了.
    	/// </summary>
		public void TerminateAll()
		{
			if ( sMenuList == null )
			{
				return;
			}
		
			Menu wMenu = null;
			// The names are copied into a list because the loop writes to sMenuList while it walks
			// them.
			List<string> wNameList = new List<string>( sMenuList.Keys );
			
			foreach( string wName in wNameList )
			{
				wMenu = MenuManager.GetMenu<Menu>( wName );
				if ( wMenu != null )
				{
					wMenu.Terminate();
					sMenuList[ wName ] = null;
				}	
			}

			sCurrentMenu = null;
			sPreviousMenu = null;
			sMenuList.Clear();		
		}

		/// <summary>
    	/// 解像度最適化.
    	/// </summary>
		public static void ResolutionAdjustment()
		{
			// Example: 1080x1920 gives 960/1920 = 0.5, so 540x960, and sScale is 540/640 = 0.84375
			// by 960/1136 ≈ 0.845. A 640x900 screen gives more than 1, which is clamped, so the
			// size stays the same.
			float scale = target / Screen.height;
			if( scale > 1.0f ) scale = 1.0f;

			int width = (int)(Screen.width * scale);
			int height = (int)(Screen.height * scale);
			
			// The game stays full screen at the reduced size.
			Screen.SetResolution( width, height, true, 15 );

			// Both axes are measured against BASE_SCREEN_SIZE, and later UIs use their ratio, x
			// over y.
			sScale.x = (float)width / BASE_SCREEN_SIZE.x;
			sScale.y = (float)height / BASE_SCREEN_SIZE.y;

			CallResolutionAdjustments( MenuManager.GetInstance().transform );
		}

    	/// <summary>
    	/// 始めの1回だけ.
    	/// </summary>
		protected override void Initialize()
		{
			// A new dictionary replaces any one that RegisterMenu created earlier, dropping those
			// entries.
			mEscape = GetComponent<ButtonController>();
			sMenuList = new Dictionary<string, Menu>();
		}
		
    	/// <summary>
    	/// 始めの1回だけ.
    	/// </summary>
		protected override void Convert()
		{
			// Child menus not yet registered are moved under the singleton and registered in this
			// order. Each one becomes current and takes the one before it as parent.
			Menu[] wMenus = GetComponentsInChildren<Menu>();
			foreach( Menu wMenu in wMenus )
			{
				//既にメニューマネージャに登録しているかどうか.
				if ( MenuManager.GetMenu<Menu>( wMenu.name ) != null )
				{
					continue;
				}
				wMenu.transform.SetParent( MenuManager.GetInstance().transform );
				MenuManager.GetInstance().RegisterMenu( wMenu );
				CallResolutionAdjustments( wMenu.gameObject.GetComponent<RectTransform>() );
			}
		}

    	/// <summary>
		/// 解像度調整.
		/// </summary>
		private static void	CallResolutionAdjustments( Transform iTransform )
		{
			// Before ResolutionAdjustment runs, sScale.y is zero; returning here keeps the x/y
			// ratio from dividing by zero.
			if ( iTransform == null || sScale.y == 0 )
			{
				return;
			}
			// Passing true to GetComponentsInChildren includes inactive children, so hidden UI is
			// adjusted too.
			foreach ( UI_IResolution wResolution in iTransform.GetComponentsInChildren<UI_IResolution>( true ) )
			{
				wResolution.OnResolutionAdjustment( sScale.x / sScale.y );
			}
		}

		void Start()
		{
			// Resolution and sScale are set here once, when Unity calls Start.
			ResolutionAdjustment();
		}

		/// <summary>
		/// 戻るキー (Android).
		/// </summary>
		void Update()
		{
			// On Android the back button is reported as KeyCode.Escape.
			if ( Input.GetKeyDown( KeyCode.Escape ) )
			{
				Escape();
			}
		}

		/// <summary>
		/// UIのPrefabへのパスを生成する.
		/// </summary>
		private static string CreatePath( string iName )
		{
			// The name is inserted into UI_RESOURCE_PATH_FORMAT as it is, with no check on its
			// contents.
			return string.Format( UI_RESOURCE_PATH_FORMAT, iName );
		}		
	}
}
