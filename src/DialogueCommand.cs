/*
 * Pairs a text position and command type with float, string and animation values; the default type
 * is Pause.
 */
using UnityEngine;

public struct DialogueCommand
{
    public int position;
    public DialogueCommandType type;
    public float floatValue;
    public string stringValue;
    public TextAnimationType textAnimValue;
}
