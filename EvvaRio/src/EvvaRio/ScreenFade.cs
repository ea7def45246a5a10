using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace EvvaRio
{
	/// <summary>
	/// 画面フェード. Fades the screen out, loads the scene behind the loading UI, and fades in.
	/// </summary>
	public class ScreenFade : EL_Singleton<ScreenFade>
	{
		/// <summary>
		/// 画面を覆う画像 (黒).
		/// </summary>
		public Image Panel;

		/// <summary>
		/// フェードにかかる秒数.
		/// </summary>
		public float FadeTime = 0.25f;

		private bool mIsFade;

		public bool IsFade() { return mIsFade; }

		/// <summary>
		/// フェードしてシーンを読み込む.
		/// </summary>
		public void LoadScene( string iName )
		{
			if ( mIsFade )
			{
				return;
			}
			StartCoroutine( FadeProcess( iName ) );
		}

		private IEnumerator FadeProcess( string iName )
		{
			mIsFade = true;
			yield return StartCoroutine( Fade( 0.0f, 1.0f ) );

			MenuManager.StartLoadingUI();
			Application.LoadLevel( iName );
			yield return null;
			MenuManager.FinishLoadingUI();

			yield return StartCoroutine( Fade( 1.0f, 0.0f ) );
			mIsFade = false;
		}

		// The fade follows real time, so a paused game still changes scenes.
		private IEnumerator Fade( float iFrom, float iTo )
		{
			float wTime = 0.0f;
			while ( wTime < FadeTime )
			{
				wTime += Time.unscaledDeltaTime;
				SetAlpha( Mathf.Lerp( iFrom, iTo, wTime / FadeTime ) );
				yield return null;
			}
			SetAlpha( iTo );
		}

		private void SetAlpha( float iAlpha )
		{
			if ( Panel != null )
			{
				Panel.color = new Color( 0, 0, 0, iAlpha );
			}
		}

		protected override void Initialize()
		{
			SetAlpha( 0.0f );
		}
	}
}
