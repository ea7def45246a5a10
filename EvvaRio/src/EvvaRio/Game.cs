/*
 * Keeps game-wide settings in static fields behind a singleton: boot mode, language, version,
 * pause, time scale and login/tutorial flags, plus ratio helpers. Pause and time scale both pass
 * through UpdateTimeScale, which writes Unity's Time.timeScale, so changing either by its setter
 * applies at once.
 */
namespace EvvaRio {
	public class Game : EL_Singleton<Game> {

		//-----------
		// 定数宣言
		//-----------

		public enum BootMode {

			DEBUG,		// デバッグ：デバッグメニュー表示
			SEMIFINAL,	// 準正式版：ログが有効
			RELEASE,	// リリース版

		}

		//-----------
		// メンバ変数
		//-----------

		private static bool mIsPause = false;
		private static bool mIsTutorial = false;
		private static BootMode mBootMode = BootMode.DEBUG;
		private static Language mLanguage;

		//---------
		// パラメータ
		//---------

		private static float		mTimeScale		= 1.0f;

		// 以下デバッグ

		private static bool			mIsFirstLogin	= true;
		private static string		mVersion		= "1.0.0";

		/// <summary>
		/// True only for DEBUG; SEMIFINAL and RELEASE both count as non-debug.
		/// </summary>
		public static bool			IsDebug()			{ return mBootMode == BootMode.DEBUG; }

		//------------
		// ゲッター
		//------------

		public static string		GetVersion()		{ return mVersion; }
		public static BootMode		GetBootMode()		{ return mBootMode; }
		public static Language		GetLanguage()		{ return mLanguage; }
		public static float			GetTimeScale() { return mTimeScale; }
		public static bool			GetPause() { return mIsPause; }
		public static bool			IsFirstLogin() { return mIsFirstLogin; }
		public static bool			IsTutorial() { return mIsTutorial; }

		//------------
		// セッター
		//------------

		public static void SetVersion( string iVersion ) { mVersion = iVersion; }
		public static void SetBootMode( BootMode iMode ) { mBootMode = iMode; }
		public static void SetLanguage( Language iLanguage ) { mLanguage = iLanguage; }

		/// <summary>
		/// While paused, a new scale is stored but Time.timeScale stays 0 until the pause is
		/// cleared.
		/// </summary>
		public static void SetTimeScale( float iScale ) {
			mTimeScale = iScale;
			UpdateTimeScale();
		}
		public static void SetPause( bool iPause ) {
			mIsPause = iPause;
			UpdateTimeScale();
		}
		public static void SetFirstLogin( bool iIsFirst ) { mIsFirstLogin = iIsFirst; }
		public static void SetTutorial( bool iIsTutorial ) { mIsTutorial = iIsTutorial; }

		//-----------
		// ユーティリティ
		//-----------

		public static float GetRate( int iValue, int iMaxValue ) {
			if( iMaxValue == 0 ) return 0.0f;

			// The float cast stops integer division, which would turn 3/4 into 0.
			return (float) iValue / iMaxValue;
		}
		public static float GetRate( int iValue, float iMaxValue ) {
			// The float overloads test for exactly 0, so a tiny nonzero maximum still divides.
			if( iMaxValue == 0 ) return 0.0f;

			return iValue / iMaxValue;
		}
		public static float GetRate( float iValue, float iMaxValue ) {
			if( iMaxValue == 0 ) return 0.0f;

			return iValue / iMaxValue;
		}
		public static float GetRate( float iValue, int iMaxValue ) {
			if( iMaxValue == 0 ) return 0.0f;

			return iValue / iMaxValue;
		}

		//-----------
		// 関数
		//-----------

		protected override void Initialize() {
			mTimeScale = 1.0f;
			mIsPause = false;
			mBootMode = BootMode.DEBUG;
			mVersion = "v1.0.0";
			mLanguage = Language.Japanese;
		}

		/// <summary>
		/// Pause overrides the scale: paused gives 0, otherwise a stored scale of 2 gives 2.
		/// </summary>
		public static void UpdateTimeScale() {
			UnityEngine.Time.timeScale = mIsPause ? 0.0f : mTimeScale;
		}

	}

}
