/*
 * Tells WackOmole the hammer struck a slot whenever it collides with something whose parent's name
 * contains Wacko.
 */
using UnityEngine;

public class ColliderHammerWackomole : MonoBehaviour
{
    public WackOmole wackOmole;
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.parent.name.Contains("Wacko"))
            wackOmole.HammerHitSlot();
    }
}
