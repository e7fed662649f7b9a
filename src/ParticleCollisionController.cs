/*
 * Forwards every particle hit point to mac as an explosion, along with the big flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleCollisionController : MonoBehaviour
{
    ParticleSystem ps;
    public MetaAudioController mac;
    List<ParticleCollisionEvent> colEvents;
    public bool big;

    void Start ()
    {
        ps = GetComponent<ParticleSystem>();
        colEvents = new List<ParticleCollisionEvent>();
    }

    void OnParticleCollision (GameObject other)
    {
        // One list is reused for every callback, and this call refills it with this object's hits
        // on other.
        ps.GetCollisionEvents(other, colEvents);
        for (int i = 0; i < colEvents.Count; ++i)
        {
            mac.EmitParticleExplosion(colEvents[i].intersection, big);
        }
    }
}
