using UnityEngine;

/// <summary>
/// Carries no state or per-frame logic of its own.
/// </summary>
public class LaserParticles : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
