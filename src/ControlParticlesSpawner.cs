/*
 * Replaces each colliding object tagged bulletTag with a single particle from cps, emitted where
 * that object was.
 */
using UnityEngine;

public class ControlParticlesSpawner : MonoBehaviour
{
    public ParticleSystem cps;
    public string bulletTag = "SineBullet";

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag(bulletTag))
        {
            Destroy(collision.gameObject);
            cps.transform.position = collision.transform.position;
            cps.Emit(1);
        }
    }
}
