/*
 * Tracks whether the picker is touching the Jackpot or Treat object and reports 1 for jackpot
 * (which wins if both are touched), 0 for treat, or -1 for neither.
 */
using UnityEngine;
public class WheelOfFortunePicker : MonoBehaviour
{
    bool treat, jackpot;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Jackpot")
            jackpot = true;
        else if (collision.gameObject.name == "Treat")
            treat = true;
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.name == "Jackpot")
            jackpot = false;
        else if (collision.gameObject.name == "Treat")
            treat = false;
    }

    public int isCurrentTouching()
    {
        if (jackpot)
            return 1;
        if (treat)
            return  0;
        return -1;
    }
}
