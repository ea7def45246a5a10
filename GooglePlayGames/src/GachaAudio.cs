/*
 * Plays each listed clip once, through one AudioSource, when the time since ChangeFlag reaches
 * that clip's offset, and stops counting after all clips have played.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AudioData {
	public float time;
	public AudioClip audioClip;
}

public class GachaAudio : MonoBehaviour {

	public List<AudioData> audioData = new List<AudioData> ();

	private List<bool> isPlayed = new List<bool> ();

	private float nowTime;

	private int countSound = 0;

	private bool canCount;

	private AudioSource audioSource;

	// Use this for initialization
	void Start () {
		audioSource = gameObject.GetComponent<AudioSource> ();
		audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();

		// There is one played flag per entry, so entries added to audioData after Start have no
		// flag.
		for (int i = 0; i < audioData.Count; i++) {
			isPlayed.Add (false);
		}
		

	}

	// Update is called once per frame
	void Update () {

		if (canCount) {
			nowTime += Time.deltaTime;

			for (int i = 0; i < audioData.Count; i++) {
				if (!isPlayed [i] && nowTime >= audioData [i].time) {	

					countSound++;

					// Clips due in the same frame share one source, so the last one in list order
					// is the one heard.
					audioSource.clip = audioData [i].audioClip;
					audioSource.Play ();

					isPlayed [i] = true;

					if (countSound >= audioData.Count) {
						canCount = false;
					}
				}
			}
		}
	}

	//flag change
	public void ChangeFlag() {
		canCount = true;
	}
}
