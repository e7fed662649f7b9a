/*
 * Plays randomly chosen clips from AudioList on this object's AudioSource, starting a new pick as
 * each one ends unless ShouldNotLoop is set; FadeMusicOut breaks that chain and fades the volume
 * out over two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class PlayRandomClip : MonoBehaviour
{

    public AudioClip[] AudioList;
    public AudioSource MyAudio;
    private int index;
    private Coroutine chain;
    public bool ShouldNotLoop = false;
    void OnEnable()
    {
        MyAudio = GetComponent<AudioSource>();
        chain = StartCoroutine(GetRandomClip());
    }

    void Update()
    {
    }

    public void FadeMusicOut()
    {
        if (chain != null)
        {
            StopCoroutine(chain);
            chain = null;
        }
        StartCoroutine(FadeOut(MyAudio, 2.0f));
    }

    public IEnumerator GetRandomClip()
    {
        // Integer Range excludes the maximum, so 3 clips give 0 to 2; AudioList needs at least one
        // clip.
        index = UnityEngine.Random.Range(0, AudioList.Length);
        MyAudio.clip = AudioList[index];
        MyAudio.Play();

        if (!ShouldNotLoop)
        {
            yield return new WaitForSecondsRealtime(MyAudio.clip.length);
            // Kept in chain so FadeMusicOut stops the pending link.
            chain = StartCoroutine(GetRandomClip());
        }
    }

    public IEnumerator FadeOut(AudioSource audioSource, float FadeTime)
    {
        float startVolume = audioSource.volume;

        while (audioSource.volume > 0)
        {
            audioSource.volume -= startVolume * Time.deltaTime / FadeTime;

            yield return null;
        }

        audioSource.Stop();
        audioSource.volume = startVolume;
    }

}
