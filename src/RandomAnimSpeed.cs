/*
 * Gives this object's animator a random speed from 0.75 to 1.5. It hides the image and shadow
 * objects while the daytime event reports Night and shows them for any other period. The handler
 * is added to the static GameController event in Start and removed in OnDestroy, so a destroyed
 * object is not called afterwards.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class RandomAnimSpeed : MonoBehaviour
{

    public GameObject image;
    public GameObject shadow;

    private void Start()
    {
        gameObject.GetComponent<Animator>().speed = Random.Range(0.75f, 1.5f);
        GameController.OnDaytimeChanged += ChangedTime;
    }

    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangedTime;
    }

    private void ChangedTime(int time)
    {
        if (time == (int)TimePeriod.Night)
        {
            if (image)
            {
                image.SetActive(false);
            }

            if (shadow)
            {
                shadow.SetActive(false);
            }
        }
        else
        {
            if (image)
            {
                image.SetActive(true);
            }

            if (shadow)
            {
                shadow.SetActive(true);
            }
        }
    }
}
