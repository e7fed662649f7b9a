/*
 * Plays one randomly chosen clip from clips on start, with its pitch varied between 0.9 and 1.1.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class RandomSFX : MonoBehaviour
{
    public AudioClip[] clips;
    AudioSource asource;

    void Start()
    {
        asource = GetComponent<AudioSource>();
        asource.clip = clips[Random.Range(0, clips.Length)];
        asource.Play();
        asource.pitch = Random.Range(0.9f, 1.1f);

    }
}
