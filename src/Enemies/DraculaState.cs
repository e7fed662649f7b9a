/*
 * Declares three Dracula states, with Silhouette at zero as the unset default.
 */
using UnityEngine;

namespace Enemies
{
    public enum DraculaState
    {
        Silhouette,
        Materialized,
        BatCircle
    }
}
