/*
 * Builds small sound prefabs through Host.Prefab, then plays them through a SoundManager whose BGM
 * and SE parents are set by hand. It checks that replaying the running BGM keeps its single
 * instance. It also checks that PlayerOption's switches change the playing volume or stop new SEs,
 * and that a finished SE removes itself.
 */
using EvvaRio;
using UnityEngine;
using Xunit;

/// <summary>Tracks from Sounds/, one BGM kept and not restarted, PlayerOption's settings reach
/// the SoundManager, and a finished sound removes itself.</summary>
public class SoundTests : EngineTest
{
	static GameObject SoundPrefab( string path, bool loop )
	{
		return Host.Prefab( path, () =>
		{
			// Substring(7) drops the Sounds/ prefix, so the object takes the track's name.
			GameObject go = new GameObject( path.Substring( 7 ) );
			go.AddComponent<AudioSource>().loop = loop;
			// The 0.1-second clip lets an SE end within the ten steps below.
			go.GetComponent<AudioSource>().clip = new AudioClip { length = 0.1f };
			go.AddComponent<Sound>();
			return go;
		} );
	}

	[Fact]
	public void TracksPlayOnceAndSettingsReachTheManager()
	{
		Host.Reset();
		SoundPrefab( "Sounds/BGM_002", true );
		SoundPrefab( "Sounds/SE_001", false );
		PlayerOption.GetInstance().SetBGM( true, true );
		PlayerOption.GetInstance().SetSE( true, true );
		GameObject root = new GameObject( "SoundManager" );
		SoundManager sound = root.AddComponent<SoundManager>();
		sound.BGM = new GameObject( "BGM" ).transform;
		sound.SEs = new GameObject( "SE" ).transform;

		sound.Play( BGM_TRACK.bgm002 );
		Sound first = sound.BGM.GetComponentInChildren<Sound>();
		// Playing the running track again keeps the same Sound, checked by identity rather than by
		// count alone.
		sound.Play( BGM_TRACK.bgm002 );
		Host.Step();
		Assert.Single( sound.BGM.GetComponentsInChildren<Sound>() );
		Assert.Same( first, sound.BGM.GetComponentInChildren<Sound>() );

		PlayerOption.GetInstance().SetBGM( false );
		Assert.Equal( 0f, first.GetComponent<AudioSource>().volume );
		PlayerOption.GetInstance().SetBGM( true );
		Assert.Equal( 1f, first.GetComponent<AudioSource>().volume );

		sound.Play( SE_TRACK.OK );
		Assert.Equal( 1, sound.SEs.childCount );
		// After ten steps the clip has ended, so the SE child is gone while the looping BGM stays.
		for( int i = 0; i < 10; i++ ) Host.Step();
		Assert.Equal( 0, sound.SEs.childCount );
		Assert.Single( sound.BGM.GetComponentsInChildren<Sound>() );

		PlayerOption.GetInstance().SetSE( false );
		sound.Play( SE_TRACK.OK );
		Assert.Equal( 0, sound.SEs.childCount );
	}
}
