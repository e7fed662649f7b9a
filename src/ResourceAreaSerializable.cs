/*
 * Serializable entry pairing a position index with its resource source records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ResourceAreaSerializable {
    public int listPosition;
    public List<ResourceSourceSerializable> listResources = new List<ResourceSourceSerializable>();
}
