using UnityEngine;

/// <summary>
/// Disables this object's sprite mask while it overlaps any collider tagged CutOut and enables it
/// again on leaving.
/// </summary>
public class CutOutController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "CutOut")
        {
            gameObject.GetComponent<SpriteMask>().enabled = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "CutOut")
        {
            gameObject.GetComponent<SpriteMask>().enabled = true;
        }
    }
}
