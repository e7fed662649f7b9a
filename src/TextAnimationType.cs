/*
 * Declares none, shake and wave; none is zero, so a default value means none.
 */
using UnityEngine;

public enum TextAnimationType
{
    none,
    shake,
    wave
}
