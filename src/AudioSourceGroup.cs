/*
 * Plays each clip on the next of a fixed set of audio sources in turn, and can stop them all.
 */
using UnityEngine;

public class AudioSourceGroup : MonoBehaviour
{
    public AudioSource[] typingSources;
    private int nextTypeSource;

    public void PlayFromNextSource(AudioClip clip)
    {
        var source = typingSources[nextTypeSource];
        source.clip = clip;
        source.Play();
        // Wraps after the last source: with 3 sources the index runs 0, 1, 2, 0.
        nextTypeSource = (nextTypeSource + 1) % typingSources.Length;
    }

    public void PauseAllAudioSources()
    {
        foreach (AudioSource typingSource in typingSources)
        {
            typingSource.Stop();
        }
    }
}
