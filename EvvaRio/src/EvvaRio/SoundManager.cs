/*
 * Plays one background track at a time and any number of overlapping sound effects. Each sound is
 * a numbered prefab loaded from Resources, instantiated under the BGM or SEs transform and driven
 * through its Sound component. Volumes and on/off flags are kept here: Initialize starts both
 * volumes at 1.0 and reads the flags from PlayerOption. Switching BGM off keeps the track running
 * at volume 0 through UpdateBGMVolume, while switching SEs off stops new effects from loading at
 * all.
 */
using UnityEngine;

namespace EvvaRio
{
    /// <summary>
    /// サウンドを管理する
    /// </summary>
    public class SoundManager : EL_Singleton<SoundManager>
    {
        public Transform BGM;
        public Transform SEs;

        /// <summary>
        /// The track enum's integer is padded to three digits, so track 5 loads "Sounds/BGM_005"
        /// and track 123 loads "Sounds/BGM_123".
        /// </summary>
        private const string BGM_RESOURCE_PATH = "Sounds/BGM_{0:000}";
        private const string SE_RESOURCE_PATH = "Sounds/SE_{0:000}";

        private float mBGMVolume;
        private float mSEVolume;

        private bool mIsPlayBGM;
        private bool mIsPlaySE;

        private Sound mBGMSound;
        private Sound mVoiceSound;

        /// <summary>
        /// Track last started from a loaded prefab; Play compares against it to skip restarting,
        /// and it becomes NONE when a load fails. Stop leaves it unchanged.
        /// </summary>
        private BGM_TRACK mCurrentBGM;
        /// <summary>
        /// BGM音量
        /// </summary> 
        /// <param name="iVolume"></param>
        public void SetBGMVolume(float iVolume)
        {
            // Out-of-range input is clamped, e.g. 1.5 becomes 1.0 and -0.2 becomes 0.0, and the
            // playing track picks up the new level at once.
            mBGMVolume = Mathf.Clamp(iVolume, 0.0f, 1.0f);
            UpdateBGMVolume();
        }
        /// <summary>
        /// SE音量
        /// </summary>
        /// <param name="iVolume"></param>
        public void SetSEVolume(float iVolume)
        {
            // Only stored: effects already playing keep the volume they started with, and the next
            // Play(SE_TRACK) applies this value.
            mSEVolume = Mathf.Clamp(iVolume, 0.0f, 1.0f);
        }

        /// <summary>
        /// BGMを鳴らすかどうか
        /// </summary>
        /// <param name="iIs"></param>
        public void SetBGM(bool iIs)
        {
            // BGM is silenced or restored through its volume rather than by stopping the track.
            mIsPlayBGM = iIs;
            UpdateBGMVolume();
        }

        /// <summary>
        /// SEを鳴らすかどうか
        /// </summary>
        /// <param name="iIs"></param>
        public void SetSE(bool iIs)
        {
            mIsPlaySE = iIs;
        }

        /// <summary>
        /// BGMの音量を返す
        /// </summary>
        /// <returns></returns>
        public float GetBGMVolume()
        {
            return mBGMVolume;
        }

        /// <summary>
        /// SEの音量を返す
        /// </summary>
        /// <returns></returns>
        public float GetSEVolume()
        {
            return mSEVolume;
        }

        /// <summary>
        ///　BGMを鳴らしているかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsBGM()
        {
            return mIsPlayBGM;
        }

        /// <summary>
        /// SEを鳴らしているかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsSE()
        {
            return mIsPlaySE;
        }

        /// <summary>
        /// BGM再生を開始する
        /// </summary>
        /// <param name="iBGM"></param>
        public void Play(BGM_TRACK iBGM)
        {
            Play(iBGM, false);
        }
        /// <summary>
        /// BGM再生を開始する
        /// </summary>
        /// <param name="iBGM"></param>
        /// <param name="bForce"></param>
        public void Play(BGM_TRACK iBGM, bool bForce)
        {
            // Asking for the track already current does nothing unless forced; because Stop leaves
            // mCurrentBGM set, restarting a stopped track needs bForce true.
            if ((mCurrentBGM == iBGM) && !bForce)
            {
                return;
            }

            //現在再生しているBGMを終了させる
            if (mBGMSound != null)
            {
                // The old track is terminated before the new one loads, so a missing resource
                // leaves silence and no current track.
                mBGMSound.Terminate();
                mBGMSound = null;
            }

            //リソースから再生するBGMをロード
            GameObject origin = (GameObject)Resources.Load(string.Format(BGM_RESOURCE_PATH, (int)iBGM));
            if (origin == null)
            {
                // Resetting to NONE means a later Play of the same track tries the load again
                // instead of returning early.
                mCurrentBGM = BGM_TRACK.NONE;
                return;
            }

            //BGM再生
            GameObject instance = Instantiate(origin);
            if (instance != null)
            {
                //BGMトラック番号を保存
                mCurrentBGM = iBGM;

                instance.transform.parent = BGM;
                // Instantiate names the copy with a "(Clone)" suffix; reusing the prefab name
                // keeps the hierarchy name equal to the resource name.
                instance.transform.name = origin.name;

                // If the prefab has no Sound component, the track is still recorded as current,
                // and Stop and SetBGMPitch then do nothing.
                mBGMSound = instance.transform.GetComponent<Sound>();
                if (mBGMSound != null)
                {
                    // Applies the stored volume, or 0 when BGM is switched off, to the new track.
                    UpdateBGMVolume();
                }
            }
        }
        /// <summary>
        /// SE再生を開始する
        /// </summary>
        /// <param name="iSE"></param>
        public void Play(SE_TRACK iSE)
        {
            // With SEs switched off, nothing is loaded or instantiated.
            if (!mIsPlaySE)
            {
                return;
            }

            string path = string.Format(SE_RESOURCE_PATH, (int) iSE);
            GameObject origin = (GameObject) Resources.Load(path);
            if (origin == null)
            {
                return;
            }

            GameObject instance = Instantiate(origin);
            if (instance != null)
            {
                instance.transform.parent = SEs;
                instance.transform.name = origin.name;

                Sound sound = instance.transform.GetComponent<Sound>();
                if (sound != null)
                {
                    sound.SetVolume(mSEVolume);
                }
            }
        }
        /// <summary>
        /// BGM再生を停止する
        /// </summary>
        public void Stop()
        {
            if (mBGMSound != null)
            {
                // Stops the track but keeps it as mBGMSound and as the current track.
                mBGMSound.Stop();
            }
        }

        /// <summary>
        /// BGMのペース変更
        /// </summary>
        /// <param name="iPitch"></param>
        public void SetBGMPitch(float iPitch)
        {
            if (mBGMSound == null)
            {
                return;
            }
            // The pitch is passed through unclamped.
            mBGMSound.SetPitch(iPitch);
        }

        protected override void Initialize()
        {
            // Volumes always start at full here; only the on/off flags come from PlayerOption.
            mBGMVolume = 1.0f;
            mSEVolume = 1.0f;
            mIsPlayBGM = PlayerOption.GetInstance().mBGM;
            mIsPlaySE = PlayerOption.GetInstance().mSE;
        }

        public void UpdateBGMVolume()
        {
            if (mBGMSound != null)
            {
                float volume = mBGMVolume;
                // Effective volume is mBGMVolume while BGM is on and 0 while off, e.g. a stored
                // 0.6 is applied as 0.6 or as 0.
                if (!mIsPlayBGM)
                {
                    volume = 0.0f;
                }
                mBGMSound.SetVolume(volume);
            }
        }
    }
}
