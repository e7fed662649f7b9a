/*
 * Spawns a projectile at this object's position and rotation on each left click, and smoothly
 * turns the object toward the last point the mouse ray hit.
 */
using UnityEngine;

public class ShooterController : MonoBehaviour
{
    public GameObject projectile;
    public float rotationSpeed = 15f;
    Vector3 mouseWorldPosition;

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Instantiate(projectile, gameObject.transform.position, gameObject.transform.rotation);
        }
        
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
        {
            // On a miss the last hit point is kept, and before any hit it is the world origin.
            mouseWorldPosition = hit.point;
        }

        Quaternion direction = Quaternion.LookRotation(mouseWorldPosition - transform.position);
        transform.rotation = Quaternion.Lerp(transform.rotation, direction, rotationSpeed * Time.deltaTime);
    }
}
