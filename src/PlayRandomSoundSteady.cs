/*
 * Plays a random clip from AudioList on this object's AudioSource when enabled, and unless
 * ShouldNotLoop is set, picks another every 2 seconds. Each repeat starts a fresh coroutine of
 * itself rather than looping in place. Because a new clip replaces the old one, clips longer than
 * 2 seconds are cut off. FadeMusicOut fades the source to silence over 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class PlayRandomSoundSteady : MonoBehaviour {

    public AudioClip[] AudioList;
    public AudioSource MyAudio;
    int index;
    public bool ShouldNotLoop;

    void OnEnable () {
        MyAudio = GetComponent<AudioSource>();
        StartCoroutine(GetRandomClip());
    }
	
	void Update () {
	
	}
    public void FadeMusicOut()
    {
        StartCoroutine(FadeOut(MyAudio, 2f));
    }

    /// <summary>
    /// Same as GetRandomClip but waits 0.5 seconds before the first clip.
    /// </summary>
    public IEnumerator GetRandomClipDelayed()
    {
        yield return new WaitForSeconds(0.5f);
        // The int overload excludes the upper bound, so any index in the array can be chosen.
        index = Random.Range(0, AudioList.Length);
        MyAudio.clip = AudioList[index];
        MyAudio.Play();
        if (!ShouldNotLoop)
        {
            yield return new WaitForSeconds(2f);
            StartCoroutine(GetRandomClip());
        }
    }

    public IEnumerator GetRandomClip()
    {
        index = Random.Range(0, AudioList.Length);
        MyAudio.clip = AudioList[index];
        MyAudio.Play();
        if (!ShouldNotLoop)
        {
            yield return new WaitForSeconds(2f);
            StartCoroutine(GetRandomClip());
        }
    }

    public IEnumerator FadeOut(AudioSource audioSource, float FadeTime) {
        float startVolume = audioSource.volume;
 
        while (audioSource.volume > 0) {
            // Removes a fixed share of the starting volume each frame. Volume 1 with a fade time
            // of 2 at 0.02 s per frame drops 0.01 a frame, reaching silence in about 100 frames.
            audioSource.volume -= startVolume * Time.deltaTime / FadeTime;
 
            yield return null;
        }
        audioSource.Stop ();
        // Restores the volume after stopping, so the next play is at the original level.
        audioSource.volume = startVolume;
    }
}
