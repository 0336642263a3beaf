/*
 * Plays a clip picked by exact, case-sensitive name on this object's AudioSource; a name matching
 * no clip plays nothing, and clips must be set first.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager instance;
    public AudioClip[] clips; // set in the scene, played by name
    AudioSource aud;

    void Awake () { instance = this; aud = GetComponent<AudioSource>(); }

    public void PlayingSound(string name)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == name)
            {
                aud.clip = clip;
                aud.Play();
            }
        }
    }
}
