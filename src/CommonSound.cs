/*
 * Plays background music and one-shot sound effects through static methods that forward to the
 * single instance stored in Start, so those calls need a started CommonSound in the scene. Music
 * reuses the serialized background source, while each effect gets a new AudioSource on this object
 * that a coroutine removes later. The overloads that take a name load their clips from the Sounds
 * folder under Resources.
 */
using UnityEngine;
using System.Collections;

public class CommonSound : MonoBehaviour {

    public AudioSource background;
    private static CommonSound commonSound;
    void Start () {
		commonSound = this;
	}
    public static CommonSound Instance {
        get {
            return commonSound;
        }
    }
    public static void PlayEffect (AudioClip audioClip) {
		Instance.PlaySoundEffect (audioClip);
	}

    public static void PlayEffect (string fileName) {
        Instance.PlaySoundEffect (fileName);
    }

    public static void PlayBackground(AudioClip audioClip, bool loop = true)
    {
        // Only one music clip plays at a time, as each call replaces the clip on the same source.
        AudioSource audioSouce = Instance.background;
        audioSouce.loop = loop;
        audioSouce.playOnAwake = false;
        audioSouce.clip = audioClip;
        audioSouce.Play ();
    }
    public static void PlayBackground(string fileName)
    {
        AudioClip audioClip = Resources.Load<AudioClip> ("Sounds/" + fileName);
        PlayBackground (audioClip);
    }

    public static void PauseBackground () {
        AudioSource audioSouce = Instance.background;
        audioSouce.Pause ();
    }

    public static void PlayButton () {
        PlayEffect ("Button");
    }

    void PlaySoundEffect(AudioClip audioClip){
		AudioSource audioSouce = gameObject.AddComponent<AudioSource>();
        audioSouce.loop = false;
        audioSouce.playOnAwake = false;
        audioSouce.clip = audioClip;
        audioSouce.Play ();
        // The source is destroyed after a fixed 2 seconds whatever the length of its clip, so a
        // longer clip stops when its source is removed.
        RemoveAudioSouce (audioSouce);
	}

    void PlaySoundEffect(string fileName){
		AudioClip audioClip = Resources.Load<AudioClip> ("Sounds/" + fileName);
        PlaySoundEffect (audioClip);
	}

    void RemoveAudioSouce (AudioSource audioSouce) {
        StartCoroutine (RemoveAudioSouce (2, audioSouce));
    }
    IEnumerator RemoveAudioSouce (float delay, AudioSource audioSource) {
        yield return new WaitForSeconds (delay);
        Destroy (audioSource);
    }
}
