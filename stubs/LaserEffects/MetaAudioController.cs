// Stands in for MetaAudioController of the laser effects pack: the beam's sound and the explosions
// where its particles hit (the pack is not in the project). No sound is played and no particle is
// drawn here, so the calls change nothing.
using UnityEngine;

public class MetaAudioController : MonoBehaviour
{
    public void OnMouseButtonDown() { }

    public void OnMouseButtonHeld() { }

    public void EmitParticleExplosion(Vector3 position, bool big) { }
}
