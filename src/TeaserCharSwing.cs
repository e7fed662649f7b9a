/*
 * Plays the slow swing animation from a random normalized time whenever enabled.
 */
using UnityEngine;

public class TeaserCharSwing : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<Animator>().Play("Teaser_SlowCharSwing", -1, Random.Range(0.0f, 1.0f));
    }

    void Update()
    {

    }
}
