/*
 * Reports witch contacts to BroomRace, mapping the colliding object's name Witch1, Witch2 or
 * Witch3 to the numbers 1 to 3; any other object is ignored. The same component works as a speed
 * zone or as the finish line, depending on isSpeedTrigger.
 */
using UnityEngine;

public class BroomRaceFinishLine : MonoBehaviour
{
    public BroomRace broomRace;

    public bool isSpeedTrigger = false;

    private void OnCollisionEnter(Collision collision)
    {
        if(isSpeedTrigger)
        {
            if (collision.gameObject.name == "Witch1")
                broomRace.RandomizeNewSpeed(1);
            else if (collision.gameObject.name == "Witch2")
                broomRace.RandomizeNewSpeed(2);
            else if (collision.gameObject.name == "Witch3")
                broomRace.RandomizeNewSpeed(3);
        }
        else
        {
            if (collision.gameObject.name == "Witch1")
                broomRace.WitchReachedFinishLine(1);
            else if (collision.gameObject.name == "Witch2")
                broomRace.WitchReachedFinishLine(2);
            else if (collision.gameObject.name == "Witch3")
                broomRace.WitchReachedFinishLine(3);

        }
    }

    /// <summary>
    /// Finish lines also report on every physics step of contact, so WitchReachedFinishLine can be
    /// called many times for one witch. Speed zones react only on entry.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
        if (isSpeedTrigger)
            return;

        if (collision.gameObject.name == "Witch1")
            broomRace.WitchReachedFinishLine(1);
        else if (collision.gameObject.name == "Witch2")
            broomRace.WitchReachedFinishLine(2);
        else if (collision.gameObject.name == "Witch3")
            broomRace.WitchReachedFinishLine(3);
    }
}
