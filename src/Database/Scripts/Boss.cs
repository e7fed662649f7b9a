/*
 * Declares ten boss values in Database.Scripts; Skully, at zero, is what an unset field holds.
 */
using UnityEngine;

namespace Database.Scripts
{
    public enum Boss
    {
        Skully,
        GroveKeeper,
        Bugbug,
        Sandrhino,
        HogRider,
        ElCapitan,
        Yeetus,
        Dracula,
        Glutton,
        Matriarch
    }
}
