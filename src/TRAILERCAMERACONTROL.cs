/*
 * Lets number keys drive a camera animator during trailer capture: keys 1 to 3 set the matching
 * bool and clear the other two, and key 4 clears all three.
 */
using UnityEngine;

public class TRAILERCAMERACONTROL : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each key press sets all three bools, so at most one parameter is true at a time. When
        // several keys are pressed in the same frame, the later check wins, and key 4 resets
        // everything.
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            gameObject.GetComponent<Animator>().SetBool("1", true);
            gameObject.GetComponent<Animator>().SetBool("2", false);
            gameObject.GetComponent<Animator>().SetBool("3", false);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            gameObject.GetComponent<Animator>().SetBool("2", true);
            gameObject.GetComponent<Animator>().SetBool("3", false);
            gameObject.GetComponent<Animator>().SetBool("1", false);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            gameObject.GetComponent<Animator>().SetBool("3", true);
            gameObject.GetComponent<Animator>().SetBool("2", false);
            gameObject.GetComponent<Animator>().SetBool("1", false);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            gameObject.GetComponent<Animator>().SetBool("3", false);
            gameObject.GetComponent<Animator>().SetBool("2", false);
            gameObject.GetComponent<Animator>().SetBool("1", false);
        }
    }
}
