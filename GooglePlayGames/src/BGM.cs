/*
 * Starts the attached AudioSource on scene start. It stores a player sound volume of 1 or 0,
 * depending on whether sound is on, and multiplies that by volume.
 */
using UnityEngine;
using EvvaRio;

public class BGM : MonoBehaviour {
    public float volume;

    // Use this for initialization
    void Start () {
        AudioSource bgm = GetComponent<AudioSource>();

        if (Player.GetPlayer().GetIsSoundPlay())
        {
            Player.GetPlayer().SetSoundVolume(1);
        }
        else
        {
            Player.GetPlayer().SetSoundVolume(0);
        }

        bgm.volume = Player.GetPlayer().GetSoundVolume() * volume;
        bgm.Play();
    }
}
