/*
 * Tracks which named drop zones this object is touching, keeping one flag per zone name that is
 * set in OnCollisionEnter and cleared in OnCollisionExit. isCurrentTouching reads those flags,
 * logs one BaitArea chosen by a fixed priority and returns it. ResetAreas clears every flag at
 * once, without waiting for exit events. Collisions with objects of any other name change nothing.
 */
using UnityEngine;

public class FishCatcher : MonoBehaviour
{

    /// <summary>
    /// The three special flags outrank the four plain ones in isCurrentTouching.
    /// </summary>
    bool commonSpecial = false;
    bool uncommonSpecial = false;
    bool rareSpecial = false;

    bool common = false;
    bool uncommon = false;
    bool rare = false;
    bool random = false;



    void OnCollisionEnter(Collision collision)
    {
        // Matching is by exact GameObject name, so an object whose name differs in any way sets no
        // flag.
        if (collision.gameObject.name == "CommonDropSpecial")
        {
            commonSpecial = true;
        }
        if (collision.gameObject.name == "UncommonDropSpecial")
        {
            uncommonSpecial = true;
        }
        if (collision.gameObject.name == "RareDropSpecial")
        {
            rareSpecial = true;
        }

        if (collision.gameObject.name == "CommonDrop")
        {
            common = true;
        }
        if (collision.gameObject.name == "UncommonDrop")
        {
            uncommon = true;
        }
        if (collision.gameObject.name == "RareDrop")
        {
            rare = true;
        }
        if (collision.gameObject.name == "RandomDrop")
        {
            random = true;
        }
    }

    void OnCollisionExit(Collision collision)
    {
        // There is one flag per name and no count, so the first exit of a matching name clears the
        // flag even if another object with that name is still touching.
        if (collision.gameObject.name == "CommonDropSpecial")
        {
            commonSpecial = false;
        }
        if (collision.gameObject.name == "UncommonDropSpecial")
        {
            uncommonSpecial = false;
        }
        if (collision.gameObject.name == "RareDropSpecial")
        {
            rareSpecial = false;
        }

        if (collision.gameObject.name == "CommonDrop")
        {
            common = false;
        }
        if (collision.gameObject.name == "UncommonDrop")
        {
            uncommon = false;
        }
        if (collision.gameObject.name == "RareDrop")
        {
            rare = false;
        }
        if (collision.gameObject.name == "RandomDrop")
        {
            random = false;
        }
    }

    /// <summary>
    /// When several flags are set, the earliest in this chain wins. For example, touching both
    /// RareDropSpecial and CommonDrop logs and returns RareSpecial.
    /// </summary>
    public BaitArea isCurrentTouching()
    {

        if (commonSpecial)
        {
            Debug.Log(BaitArea.CommonSpecial);
        }

        else if (uncommonSpecial)
        {
            Debug.Log(BaitArea.UncommonSpecial);
        }

        else if (rareSpecial)
        {
            Debug.Log(BaitArea.RareSpecial);
        }

        else if (common)
        {
            Debug.Log(BaitArea.Common);
        }

        else if (uncommon)
        {
            Debug.Log(BaitArea.Uncommon);
        }

        else if (rare)
        {
            Debug.Log(BaitArea.Rare);
        }

        else if (random)
        {
            Debug.Log(BaitArea.Random);
        }
        else
        {
            Debug.Log(BaitArea.None);
        }

        // This chain repeats the logging order above, so the logged value and the returned value
        // agree. Both chains must stay in the same order.
        if (commonSpecial)
        {
            return BaitArea.CommonSpecial;
        }

        if (uncommonSpecial)
        {
            return BaitArea.UncommonSpecial;
        }

        if (rareSpecial)
        {
            return BaitArea.RareSpecial;
        }

        if (common)
        {
            return BaitArea.Common;
        }

        if (uncommon)
        {
            return BaitArea.Uncommon;
        }

        if (rare)
        {
            return BaitArea.Rare;
        }

        if (random)
        {
            return BaitArea.Random;
        }

        return BaitArea.None;
    }

    /// <summary>
    /// Only the flags are cleared. A contact that is still ongoing is not reported again until a
    /// new OnCollisionEnter for it.
    /// </summary>
    public void ResetAreas()
    {
        commonSpecial = false;
        uncommonSpecial = false;
        rareSpecial = false;
        common = false;
        uncommon = false;
        rare = false;
        random = false;
    }

}
