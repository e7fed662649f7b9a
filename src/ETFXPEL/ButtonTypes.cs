/*
 * Declares Previous and Next buttons, with NotDefined at zero for an unset field.
 */
using UnityEngine;

namespace ETFXPEL
{
    public enum ButtonTypes
    {
        NotDefined,
        Previous,
        Next
    }
}
