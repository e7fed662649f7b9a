/*
 * Declares six enemy states; Moving is zero, so unset fields read as Moving.
 */
using UnityEngine;

namespace Enemies
{
    public enum EnemyState
    {
        Moving,
        Attacking,
        KnockedBack,
        Stunned,
        Scared,
        Dead
    }
}
