/*
 * Sets animator booleans when the object is enabled, so it plays the state for whichever boss
 * flags are ticked. Most flags write to the Animator on this same object. The Skully flag drives
 * the separate fakeBossAnimator instead, and OnDisable puts that animator into the same Skully
 * state. Several flags may be true at once, and each sets its own parameter.
 */
using UnityEngine;

public class FakeBossHolder : MonoBehaviour
{

    public Animator fakeBossAnimator;
    public bool IsGroveKeeper;
    public bool IsSkully;
    public bool IsBugBug;
    public bool IsSandRhino;
    public bool IsHogRider;
    public bool IsYeetus;
    public bool IsElCapitan;
    public bool IsDracula;
    public bool IsGlutton;
    public bool IsMatriarch;
    
    private void OnEnable()
    {
        if (IsDracula)
        {
            // Needs an Animator on this same object, which is fetched again for each flag.
            gameObject.GetComponent<Animator>().SetBool("Dracula", true);
        }
        if (IsElCapitan)
        {
            gameObject.GetComponent<Animator>().SetBool("ElCapitan", true);
        }
        if (IsYeetus)
        {
            gameObject.GetComponent<Animator>().SetBool("Yeetus", true);
        }
        if (IsHogRider)
        {
            gameObject.GetComponent<Animator>().SetBool("HogRider", true);
        }
        if (IsSandRhino)
        {
            gameObject.GetComponent<Animator>().SetBool("SandRhino", true);
        }
        if (IsBugBug)
        {
            gameObject.GetComponent<Animator>().SetBool("BugBug", true);
        }
        if (IsGroveKeeper)
        {
            gameObject.GetComponent<Animator>().SetBool("GroveKeeper", true);
        }

        if (IsSkully)
        {
            // This return also skips the Glutton and Matriarch checks below. So with IsSkully set
            // and no fakeBossAnimator, those two flags have no effect.
            if (fakeBossAnimator == null)
            {
                return;
            }
            fakeBossAnimator.SetBool("Poof",false);
            fakeBossAnimator.SetBool("Moving",true);
            fakeBossAnimator.SetBool("Skully",true);
        }

        if (IsGlutton)
        {
            gameObject.GetComponent<Animator>().SetBool("Glutton", true);
        }

        if (IsMatriarch)
        {
            gameObject.GetComponent<Animator>().SetBool("Matriarch", true);
        }
        
    }
    

    private void OnDisable()
    {
        // Runs whatever flags are set, as long as fakeBossAnimator is assigned.
        if (fakeBossAnimator == null)
        {
            return;
        }
        fakeBossAnimator.SetBool("Poof",false);
        fakeBossAnimator.SetBool("Moving",true);
        fakeBossAnimator.SetBool("Skully",true);
    }
}
