/*
 * Fires one burst of 20 particles when it starts, and destroys the parent object two seconds
 * later.
 */
using UnityEngine;

public class HungerExplosionParticles : MonoBehaviour
{
    public GameObject parent;

    private void Start()
    {
        var emission = GetComponent<ParticleSystem>().emission;
        emission.enabled = true;
        emission.SetBursts(new[] { new ParticleSystem.Burst(0.0f, 20, 1, 0.01f) });
        
        Destroy(parent, 2f);
    }
}
