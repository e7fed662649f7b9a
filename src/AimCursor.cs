using UnityEngine;

/// <summary>
/// Empty component; adding it gives no per-frame behaviour.
/// </summary>
public class AimCursor : MonoBehaviour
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
