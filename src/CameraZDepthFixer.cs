/*
 * Sets the attached camera to sort transparent objects along its view direction.
 */
using UnityEngine;

public class CameraZDepthFixer : MonoBehaviour
{
    void Start()
    {
        GetComponent<Camera>().transparencySortMode = TransparencySortMode.Orthographic;
    }


    void Update()
    {
        
    }
}
