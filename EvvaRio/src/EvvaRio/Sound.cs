using UnityEngine;

namespace EvvaRio
{
	/// <summary>
	/// Wraps one AudioSource and destroys its own object when a non-looping sound ends.
	/// </summary>
	public class Sound : MonoBehaviour
	{
		/// <summary>
		/// 管理しているAudioSource.
		/// </summary>
		private AudioSource mAudio;
		
		/// <summary>
		/// 再生フラグ.
		/// </summary>
		private bool mIsPlay;
		
		/// <summary>
		/// (上位クラスしか設定できない) 終了フラグ.
		/// </summary>
		private bool mIsTerminate;

		/// <summary>
		/// 音量設定.
		/// </summary>
		public void SetVolume( float iVolume )
		{
			// Volume is held between 0 and 1.
			mAudio.volume = Mathf.Clamp(iVolume, 0f, 1f);
		}
		
		/// <summary>
		/// 音程設定.
		/// </summary>
		public void SetPitch( float iPitch )
		{
			mAudio.pitch = iPitch;
		}

		/// <summary>
		/// 再生.
		/// </summary>
		public void Play()
		{
			mIsPlay = true;
			mAudio.Play();
		}
		
		/// <summary>
		/// 停止.
		/// </summary>
		public void Stop()
		{
			mIsPlay = false;
			mAudio.Stop();
		}
		
		/// <summary>
		/// 終了.
		/// </summary>
		public void Terminate()
		{
			Destroy( gameObject );
		}				

		/// <summary>
		/// 初期化関数.
		/// </summary>
		private void Awake()
		{
			mAudio = GetComponent<AudioSource>();
			// Starts as playing, so a sound that never plays is destroyed on the first Update.
			mIsPlay = true;

			if ( mAudio == null )
			{
				Debug.LogError( "No Audio" );
			}
		}

		/// <summary>
		/// 毎フレーム呼ばれる関数.
		/// </summary>
		private void Update()
		{
			if ( mAudio == null )
			{
				return;
			}

			if ( !mIsPlay )
			{
				return;
			}

			// Looping sounds never end by themselves; they stay until Terminate.
			if ( mAudio.loop )
			{
				return;
			}

			// After Stop, mIsPlay is false, so a stopped sound is kept rather than destroyed.
			if ( mAudio.isPlaying )
			{
				return;
			}

			//再生が終了しているため、破棄.
			Destroy( gameObject );
		}
	}
}
