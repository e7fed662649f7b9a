using UnityEngine;

public class TriggerEnterTrailer : MonoBehaviour
{
    public Animator CameraToAnimate;
    public bool Trigger01;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// This is the 3D physics callback, so it needs a 3D trigger collider and a Rigidbody on one
    /// side. It only ever sets "1" to true.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(Trigger01)
        {
            CameraToAnimate.SetBool("1", true);
        }
    }
}
