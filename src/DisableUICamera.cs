using UnityEngine;

public class DisableUICamera : MonoBehaviour
{

    public GameObject UICam;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyUp toggles once per key release, so holding F11 does not flicker the camera.
        if(Input.GetKeyUp(KeyCode.F11))
        {
            // Checks activeInHierarchy, so an inactive parent makes this read false and the next
            // press tries to activate it again.
            if(UICam.activeInHierarchy==false)
            {
                UICam.SetActive(true);
            }
            else
            {
                UICam.SetActive(false);
            }
        }
    }
}
