/*
 * Pushes the object once along its forward axis on start and destroys it 2.5 seconds later.
 */
using UnityEngine;

public class SimpleProjectileSphere : MonoBehaviour
{
    public float force;
    private Rigidbody rb;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.AddForce(transform.forward * force);
        Destroy(gameObject, 2.5f);
    }

    void Update()
    {
        
    }
}
