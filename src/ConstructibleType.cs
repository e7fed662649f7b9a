/*
 * Declares eleven constructible kinds; Well is zero, so an unset field reads as Well.
 */
using UnityEngine;

[System.Serializable]
public enum ConstructibleType 
{
    Well,
    Shrine,
    RangedStatue,
    Mine,
    LumberMill,
    QuestBoard,
    CookingStation,
    UndertidePortal,
    Pentagram,
    SoulsCollector,
    DemonicArchway
}
