// Stand-in for the Unity engine (UnityEngine): audio and animation (behaviours, so Awake plays them
// when asked). Nothing is heard or drawn:
// a sound "plays" for its clip's length, an animation for its clip's length over its speed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : MonoBehaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		float mEnd = -1f;

		public bool isPlaying { get { return mEnd >= 0 && ( loop || Time.unscaledTime < mEnd ); } }
		public void Play() { mEnd = Time.unscaledTime + ( clip != null ? clip.length : 0f ); }
		/// <summary>
		/// Nothing is played here and isPlaying is left as it was; in Unity this plays the clip
		/// once on top of whatever is playing.
		/// </summary>
		public void PlayOneShot( AudioClip c ) {}
		public void PlayOneShot( AudioClip c, float volumeScale ) {}
		public void Stop() { mEnd = -1f; }
		/// <summary>
		/// Pause here is the same as Stop, so a later Play starts over; Unity keeps the playback
		/// position so that it can resume.
		/// </summary>
		public void Pause() { mEnd = -1f; }

		void Awake() { if( playOnAwake ) Play(); }
	}

	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public float length { get { return clip.length; } }
	}

	public class Animation : MonoBehaviour
	{
		public AnimationClip clip;
		public AnimationClip[] clips = new AnimationClip[ 0 ];
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		AnimationState mPlaying;
		float mEnd = -1f;
		readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();

		public AnimationState this[ string name ] { get { return State( name ); } }

		AnimationState State( string name )
		{
			AnimationState s;
			if( mStates.TryGetValue( name, out s ) ) return s;
			AnimationClip c = GetClip( name );
			if( c == null ) return null;
			return mStates[ name ] = new AnimationState { name = name, clip = c };
		}

		public AnimationClip GetClip( string name )
		{
			if( clip != null && clip.name == name ) return clip;
			foreach( AnimationClip c in clips ) if( c != null && c.name == name ) return c;
			return null;
		}

		public void AddClip( AnimationClip c, string name ) { c.name = name; List<AnimationClip> l = new List<AnimationClip>( clips ); l.Add( c ); clips = l.ToArray(); }

		public bool Play() { return clip != null && Play( clip.name ); }
		public bool Play( string name )
		{
			mPlaying = State( name );
			if( mPlaying == null ) return false;
			mPlaying.time = 0;
			mEnd = Time.time + mPlaying.length / Math.Max( Math.Abs( mPlaying.speed ), 1e-3f );
			return true;
		}
		public void Stop() { mPlaying = null; mEnd = -1f; }
		public bool isPlaying
		{
			get
			{
				if( mPlaying == null ) return false;
				bool looped = ( mPlaying.clip.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop );
				return looped || Time.time < mEnd;
			}
		}
		public bool IsPlaying( string name ) { return isPlaying && mPlaying.name == name; }

		void Awake() { if( playAutomatically && clip != null ) Play(); }
	}

	public struct AnimatorStateInfo
	{
		public int fullPathHash, shortNameHash;
		public float normalizedTime, length;
		public bool IsName( string name ) { return Animator.StringToHash( name ) == shortNameHash; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		readonly Dictionary<int, int> mInts = new Dictionary<int, int>();
		readonly Dictionary<int, bool> mBools = new Dictionary<int, bool>();
		int mState;
		float mStateStart;

		public static int StringToHash( string name )
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach( char c in name ) h = ( h ^ c ) * 16777619;
				return h;
			}
		}

		public void SetBool( string name, bool v ) { SetBool( StringToHash( name ), v ); }
		public void SetBool( int id, bool v ) { mBools[ id ] = v; }
		public bool GetBool( string name ) { return GetBool( StringToHash( name ) ); }
		public bool GetBool( int id ) { bool v; return mBools.TryGetValue( id, out v ) && v; }
		public void SetInteger( string name, int v ) { SetInteger( StringToHash( name ), v ); }
		public void SetInteger( int id, int v ) { mInts[ id ] = v; }
		public int GetInteger( string name ) { return GetInteger( StringToHash( name ) ); }
		public int GetInteger( int id ) { int v; return mInts.TryGetValue( id, out v ) ? v : 0; }
		public void SetTrigger( string name ) { SetBool( name, true ); }
		public void Play( string stateName ) { Play( StringToHash( stateName ) ); }
		/// <summary>
		/// The layer argument is ignored, while Unity plays the state on that layer.
		/// </summary>
		public void Play( string stateName, int layer ) { Play( stateName ); }
		public void Play( int stateHash ) { mState = stateHash; mStateStart = Time.time; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo( int layer )
		{
			// The length is fixed at 1 and normalizedTime is elapsed game seconds times speed,
			// whereas in Unity both come from the state's clip.
			return new AnimatorStateInfo { fullPathHash = mState, shortNameHash = mState, length = 1f, normalizedTime = ( Time.time - mStateStart ) * speed };
		}
	}
}
