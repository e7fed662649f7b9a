/*
 * Serializable dialog line pairing an identifier text with its speaking character.
 */
using System;
using UnityEngine;

[Serializable]
public class Sentence
{
    public int id;
    [TextArea]
    public string sentenceIdentifier;
    public CharactersDatabaseEntry speakingCharacter;
}
