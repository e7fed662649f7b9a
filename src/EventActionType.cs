/*
 * Declares event action kinds, with None at zero as the value of an unset field.
 */
using UnityEngine;

[System.Serializable]
public enum EventActionType
{
    None,
    CatchSomethingFromDig,
    DeliverPet
}
