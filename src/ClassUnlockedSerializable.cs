/*
 * Serializable data holding a class type's id, current level and experience counters.
 */
using System;
using UnityEngine;

[Serializable]
public class ClassUnlockedSerializable {
    public int id;
    public ClassType classType;
    public int currentLevel;
    public int experienceCurrentLevel;
    public int experienceToNextLevel;
}
