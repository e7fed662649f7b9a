/*
 * Plays the game's UI and event sound effects as one-shots on this object's AudioSource, found in
 * OnEnable and reached through the static Instance while the component is enabled. Every play
 * method sets the source volume first, so the level stays at whatever the last call chose;
 * PlayLevelUp also shows the player's level-up object for two seconds.
 */
using Player;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundsController : MonoBehaviour
{
    public static SoundsController Instance;

    public AudioClip MenuOver;
    public AudioClip MenuClick;
    public AudioClip NoMoreEnemies;
    public AudioClip ConsumeSound;
    public AudioClip LevelUp;
    public AudioClip SkillSelect;
    public AudioClip OpenWindowSound;
    public AudioClip CloseWindowSound;
    public AudioClip CompleteActionSound;

    public AudioSource MyAudioSource;

    void OnEnable()
    {
        // The most recently enabled copy wins; OnDisable sets Instance to null, so callers should
        // check it.
        Instance = this;
        MyAudioSource = gameObject.GetComponent<AudioSource>();
    }

    private void OnDisable()
    {
        Instance = null;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void PlayOver() 
    {
        MyAudioSource.volume = 0.5f;
        MyAudioSource.PlayOneShot(MenuOver);
    }

    public void PlayClick()
    {
        MyAudioSource.volume = 0.5f;
        MyAudioSource.PlayOneShot(MenuClick);
    }

    public void PlayNoMoreEnemies()
    {
        MyAudioSource.volume = 0.25f;
        MyAudioSource.PlayOneShot(NoMoreEnemies);
    }

    public void PlayConsume()
    {
        MyAudioSource.volume = 1f;
        MyAudioSource.PlayOneShot(ConsumeSound);
    }

    public void PlayOpenWindow()
    {
        MyAudioSource.volume = 0.5f;
        MyAudioSource.PlayOneShot(OpenWindowSound);
    }

    public void PlayCloseWindow()
    {
        // Unlike the other play methods, returns quietly when no AudioSource is set.
        if (MyAudioSource == null)
        {
            return;
        }

        MyAudioSource.volume = 0.5f;
        MyAudioSource.PlayOneShot(CloseWindowSound);
    }

    public void PlayLevelUp(Player.Player player)
    {
        MyAudioSource.volume = 0.35f;
        MyAudioSource.PlayOneShot(LevelUp);
        StartCoroutine(LevelMeUp(player));
    }

    public IEnumerator LevelMeUp(Player.Player player)
    {
        player.levelUpAnim.SetActive(true);
        // Scaled time, and the coroutine lives on this object, so the hide step runs only if this
        // object stays active that long.
        yield return new WaitForSeconds(2f);
        player.levelUpAnim.SetActive(false);
    }

    public void PlaySkillSelect()
    {
        MyAudioSource.volume = 0.35f;
        MyAudioSource.PlayOneShot(SkillSelect);
    }

    public void PlayCompleteAction()
    {
        MyAudioSource.volume = 1.0f;
        MyAudioSource.PlayOneShot(CompleteActionSound);
    }
}
