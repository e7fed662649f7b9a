/*
 * Declares four dialogue command kinds, with Pause at zero as the unset default.
 */
using UnityEngine;

public enum DialogueCommandType
{
    Pause,
    TextSpeedChange,
    AnimStart,
    AnimEnd,
}
