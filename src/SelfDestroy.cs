/*
 * Destroys its own GameObject timeToDestroy seconds after starting, two by default.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
    public float timeToDestroy = 2f;

    void Start()
    {
        Destroy(gameObject, timeToDestroy);
    }
}
