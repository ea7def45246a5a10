using UnityEngine;

namespace EvvaRio
{
	/// <summary>
	/// メニューの基底. Menus and dialogs take their buttons' presses; a BACK or ESCAPE press goes to
	/// OnBack. A menu placed in a scene registers itself with the MenuManager.
	/// </summary>
	public class Menu : MonoBehaviour, IController
	{
		private Menu mParent;
		private bool mIsBoot;
		private bool mIsEnable = true;
		private bool mIsEscape = true;

		/// <summary>
		/// メニュー起動.
		/// </summary>
		public void BootMenu( Menu iPrevious )
		{
			SetParent( iPrevious );
			mIsBoot = true;
			gameObject.SetActive( true );
			SetEnable( true );
		}

		/// <summary>
		/// 子供として起動.
		/// </summary>
		public void BootChild( Menu iParent )
		{
			BootMenu( iParent );
		}

		public void SetEnable( bool iEnable ) { mIsEnable = iEnable; }
		public bool IsEnable() { return mIsEnable; }
		public bool IsBoot() { return mIsBoot; }
		public void SetParent( Menu iParent ) { mParent = iParent; }
		public Menu GetParent() { return mParent; }
		public void SetEscape( bool iEscape ) { mIsEscape = iEscape; }

		/// <summary>
		/// 終了. The parent takes input again.
		/// </summary>
		public void Terminate()
		{
			mIsBoot = false;
			// A menu closed before its first frame must not register itself in Start.
			enabled = false;
			MenuManager wManager = MenuManager.GetInstance();
			if ( wManager != null )
			{
				wManager.TerminateMenu( name );
			}
			if ( mParent != null )
			{
				mParent.SetEnable( true );
			}
			Destroy( gameObject );
		}

		public virtual bool OnButtonPressed( ButtonController iButton )
		{
			switch ( iButton.Type )
			{
				case ButtonController.ButtonType.ESCAPE:
					if ( !mIsEscape )
					{
						return false;
					}
					OnBack();
					return true;
				case ButtonController.ButtonType.BACK:
					OnBack();
					return true;
				case ButtonController.ButtonType.BOOT_MENU:
					return MenuManager.BootChildMenu( iButton.TargetName );
			}
			return false;
		}

		protected virtual void OnBack()
		{
			Terminate();
		}

		protected virtual void Awake()
		{
		}

		protected virtual void Start()
		{
			// シーンに置かれたメニューを登録する.
			MenuManager wManager = MenuManager.GetInstance();
			if ( !mIsBoot && wManager != null && MenuManager.GetMenu<Menu>( name ) != this )
			{
				wManager.RegisterMenu( this );
			}
			mIsBoot = true;
		}
	}
}
