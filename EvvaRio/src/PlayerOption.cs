using UnityEngine;
using EvvaRio;


/// <summary>
/// プレイヤーの設定.
/// </summary>
public class PlayerOption
{
	public bool		mBGM;																	// BGM.
	public bool		mSE;																	// SE.
	
	//クラスのインスタンス
	private static PlayerOption	sMyself;

    /// <summary>
    /// コンストラクタ. 
    /// </summary>
	public PlayerOption()
	{
		//デフォルトの値を設定しておく.
		SetDefaultValues();
	}
	
	/// <summary>
	/// クラスのインスタンスを提供する処理です.
	/// </summary>
	public static PlayerOption GetInstance()
	{
		if (sMyself == null)
		{
			sMyself = new PlayerOption ();
		}
		return sMyself;
	}		

	/// <summary>
	/// デフォルト値をセット.
	/// </summary>
	 public void SetDefaultValues()
	 {
		mBGM = true;
		mSE = true;
	}

	/// <summary>
	/// BGMを変更する.
	/// </summary>
	public void SetBGM( bool iEnable )
	{
		SetBGM( iEnable, false );
	}

	/// <summary>
	/// BGMを変更する.
	/// </summary>
	public void SetBGM( bool iEnable, bool iForce )
	{
		// Force writes the value even when unchanged.
		if ( mBGM == iEnable && !iForce )
		{
			return;
		}

		mBGM = iEnable;
		
		//まだ呼び出せない場合があるため.
		if ( !iForce )
		{
			SoundManager.GetInstance().SetBGM( mBGM );
		}
	}

	/// <summary>
	/// SEを変更する.
	/// </summary>
	public void SetSE( bool iEnable )
	{
		SetSE( iEnable, false );
	}

	/// <summary>
	/// SEを変更する.
	/// </summary>
	public void SetSE( bool iEnable, bool iForce )
	{
		if ( mSE == iEnable && !iForce )
		{
			return;
		}

		mSE = iEnable;

		if ( !iForce )
		{
			SoundManager.GetInstance().SetSE( mSE );
		}
	}
}
