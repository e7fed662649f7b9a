/*
 * Lets a follower particle emitter take on the colour of Leaves-tagged triggers it enters. A
 * follower tracks objectToFollow plus offset each frame and reapplies its start colour from the
 * active colour flag. Entering a non-follower source outside the six-second cooldown copies that
 * source's colour flag and plays the particles, while leaving any Leaves trigger stops the
 * particles and the sound. Both events mirror the state into playerController when one is
 * assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnLeaves : MonoBehaviour
{
    public Color OrangeMax, OrangeMin, PinkMax, PinkMin, GreenMax, GreenMin, BlueMax, BlueMin;
    public ParticleSystem ps;
    public bool IsFollower, OnCooldown, ColorPink, ColorOrange, ColorGreen, ColorBlue;
    public Transform objectToFollow;
    public Vector3 offset;
    public Player.PlayerController playerController;
    private AudioSource _audioSource;
    
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        _audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Only the follower moves and recolours, and non-follower instances serve as colour
        // sources for it.
        if (!IsFollower) return;
        
        transform.position = objectToFollow.position + offset;

        // The colour is reapplied every frame, and if several flags were set the later checks win,
        // so Blue overrides Green, Orange and Pink.
        if (ColorPink)
        {
            ParticleSystem.MainModule mainModule = ps.main;
            mainModule.startColor = new ParticleSystem.MinMaxGradient(PinkMin, PinkMax);
        }

        if (ColorOrange)
        {
            ParticleSystem.MainModule mainModule = ps.main;
            mainModule.startColor = new ParticleSystem.MinMaxGradient(OrangeMin, OrangeMax);
        }

        if (ColorGreen)
        {
            ParticleSystem.MainModule mainModule = ps.main;
            mainModule.startColor = new ParticleSystem.MinMaxGradient(GreenMin, GreenMax);
        }

        if (ColorBlue)
        {
            ParticleSystem.MainModule mainModule = ps.main;
            mainModule.startColor = new ParticleSystem.MinMaxGradient(BlueMin, BlueMax);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!IsFollower) return;
        if (!other.gameObject.CompareTag("Leaves")) return;
        
        
        PlayAudioSource();
        
        // Anything tagged Leaves must carry a SpawnLeaves component. Colour comes only from
        // non-follower sources outside the cooldown, so entries during the cooldown only play the
        // sound.
        if (!other.GetComponent<SpawnLeaves>().IsFollower && !OnCooldown)
        {
            
            // Each check resets the other three flags, and a source with no flag set leaves the
            // colour unchanged.
            if (other.GetComponent<SpawnLeaves>().ColorPink)
            {
                ColorPink = true;
                ColorOrange = false;
                ColorGreen = false;
                ColorBlue = false;
            }
            
            if (other.GetComponent<SpawnLeaves>().ColorOrange)
            {
                ColorPink = false;
                ColorOrange = true;
                ColorGreen = false;
                ColorBlue = false;
            }
            
            if (other.GetComponent<SpawnLeaves>().ColorGreen)
            {
                ColorPink = false;
                ColorOrange = false;
                ColorGreen = true;
                ColorBlue = false;
            }
            
            if (other.GetComponent<SpawnLeaves>().ColorBlue)
            {
                ColorPink = false;
                ColorOrange = false;
                ColorGreen = false;
                ColorBlue = true;
            }
            
            ps.Play();
            // For six seconds after this, further entries cannot change the colour or restart the
            // particles.
            StartCoroutine(CooldownHandler());
        }

        if (playerController)
        {
            playerController.playerIsWalkingOnLeaves = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (!other.gameObject.CompareTag("Leaves")) return;
        
        StopAudioSource();
        
        ps.Stop();
        
        if (playerController)
        {
            playerController.playerIsWalkingOnLeaves = false;
        }
    }

    public IEnumerator CooldownHandler()
    {
        OnCooldown = true;
        yield return new WaitForSeconds(6);
        OnCooldown = false;
    }

    public void PlayAudioSource()
    {
        // Returns quietly when no AudioSource is attached, and does not restart a sound that is
        // already playing.
        if (!_audioSource) return;

        if (_audioSource.isPlaying) return;
        
        _audioSource.Play();
    }

    public void StopAudioSource()
    {
        if (!_audioSource) return;

        if (_audioSource.isPlaying)
        {
            _audioSource.Stop();
        }
    }
}
