/*
 * Serializable resource source state: position index, active flag, drop limits and interaction
 * count.
 */
using System;
using UnityEngine;

[Serializable]
public class ResourceSourceSerializable {
    public int listPosition;
    public bool isActive;
    public int maxDrops;
    public int amountPerDrop;
    public int interactAmount;
}
