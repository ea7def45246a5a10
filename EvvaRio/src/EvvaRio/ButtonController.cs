/*
 * Button component that hands presses to the nearest ancestor implementing IController. When that
 * controller accepts, MenuManager enters operation state and PushSE plays unless it is NONE. SetUp
 * must run first, on Awake when SetUpOnAwake is set, or by a later call.
 */
using UnityEngine;

namespace EvvaRio
{
	public class ButtonController : MonoBehaviour
	{
		// ボタンの種別一覧.
		public enum ButtonType
		{
			// 未定義.
			NONE = 0,
			// 戻る
			BACK,
			// キャンセル (一応).
			ESCAPE,
			// メニュー呼び出し (一応).
			BOOT_MENU,
		};

		public SE_TRACK PushSE = SE_TRACK.OK;
	
		// 種別.
		public ButtonType Type;

		private IController mController;

		public bool      SetUpOnAwake;

		// 名前.
		public string    TargetName = string.Empty;

	    // 管理クラスのセット.
	    public virtual void     SetUp()
		{
			// Starts at the parent, so an IController on the button's own object is never found;
			// each ancestor's components are checked in turn, the first match wins, and no match
			// leaves mController null.
			Transform aParent = transform.parent;
			while( aParent != null )
			{
				Component[] aComponents = aParent.GetComponents<Component>();
				foreach( Component aComponent in aComponents )
				{
					mController = aComponent as IController;
					if( mController != null )
					{ 
						break;
					}
				}
				if( mController != null )
				{
					break;
				}
				aParent = aParent.parent;
			}
		}

		// ボタンが押されたか.
		public virtual bool     OnPressed()
		{
			if( mController != null )
			{
				if( mController.OnButtonPressed( this ) == true )
				{
					// 操作状態にする.
					MenuManager.GetInstance().SetOperation( true );
					PlayPushSound();
					return true;
				}
			}else{
				GameDebug.LogError( "Controller is Nothing: " + name );
			}
		
			return false;
		}
		
		//--[ 共通メソッド ]--
		protected virtual void      Awake ()
		{
			mController = null;
			if( SetUpOnAwake == true )
			{
				SetUp();
			}
		}

		// 押された際のSE.
		private void	PlayPushSound()
		{
		if( PushSE != SE_TRACK.NONE )
			{
				SoundManager.GetInstance().Play( PushSE );
			}
		}
	}
}
