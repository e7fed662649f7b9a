/*
 * Marks a span of text by its start and end index, together with its animation type.
 */
using UnityEngine;

public struct TextAnimInfo
{
    public int startIndex;
    public int endIndex;
    public TextAnimationType type;
}
