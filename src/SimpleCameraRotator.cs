/*
 * Spins this object around its own Y axis at rotationSpeed degrees per second.
 */
using UnityEngine;

public class SimpleCameraRotator : MonoBehaviour
{
    public float rotationSpeed = -15f;
    
    private void Update()
    {
        gameObject.transform.Rotate(0f, Time.deltaTime * rotationSpeed, 0f);
    }
}
