namespace EvvaRio
{
	/// <summary>
	/// ボタンを受け取る管理クラス.
	/// </summary>
	public interface IController
	{
		bool OnButtonPressed( ButtonController iButton );
	}

	/// <summary>
	/// 解像度調整を受け取る.
	/// </summary>
	public interface UI_IResolution
	{
		void OnResolutionAdjustment( float iScaleWidth );
	}

	// ダイアログの種別.
	public enum DialogType
	{
		OK,
		YESNO,
	}

	// ダイアログで選ばれたボタン.
	public enum SelectButton
	{
		OK,
		YES,
		NO,
	}

	// 言語.
	public enum Language
	{
		Japanese,
		English,
	}

	/// <summary>
	/// The number is the file number: OK plays Sounds/SE_001.
	/// </summary>
	public enum SE_TRACK
	{
		NONE = 0,
		OK = 1,
	}

	/// <summary>
	/// The number is the file number: bgm002 plays Sounds/BGM_002. 0 is no track.
	/// </summary>
	public enum BGM_TRACK
	{
		NONE = 0,
		bgm002 = 2,
	}
}
