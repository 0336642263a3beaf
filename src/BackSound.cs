/*
 * Exposes this object's AudioSource through a static instance set in Awake, so other code can
 * start and stop the background sound.
 */
using UnityEngine;

public class BackSound : MonoBehaviour {

    public static BackSound instance;
    AudioSource aud;

    void Awake () { instance = this; aud = GetComponent<AudioSource>(); }

    public void PlaySound()
    {
        aud.Play();
        print("Play");
    }

    public void StopSound()
    {
        aud.Stop();
        print("Stop");
    }
}
