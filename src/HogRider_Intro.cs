/*
 * Copies the Dash and Horn flags into HogAnim's Dash and PlayHorn parameters every frame. Changing
 * the flags from the inspector or an animation drives the animator directly.
 */
using UnityEngine;

public class HogRider_Intro : MonoBehaviour
{

    public bool Dash;
    public bool Horn;

    public Animator HogAnim;


    void Start()
    {
        
    }

  
    void Update()
    {
        if (Dash)
        {
            HogAnim.SetBool("Dash", true);
        }

        if (Horn)
        {
            HogAnim.SetBool("PlayHorn", true);
        }

        if (!Dash)
        {
            HogAnim.SetBool("Dash", false);  
        }

        if (!Horn)
        {
            HogAnim.SetBool("PlayHorn", false);
        }
    }
}
