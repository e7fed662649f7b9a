/*
 * Serializable pairing of a level with an experience amount, both plain ints.
 */
using System;

[Serializable]
public class ExperienceToNextLevel
{
    public int level;
    public int experienceToNextLevel;
}
