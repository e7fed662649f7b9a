/*
 * Destroys its own GameObject SecondsToWait seconds after the component starts.
 */
using UnityEngine;

public class DestroyAfterSeconds : MonoBehaviour
{
    public float SecondsToWait;

    private void Start()
    {
        Destroy(gameObject, SecondsToWait);
    }
}
