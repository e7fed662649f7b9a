/*
 * Asset holding a list of biome entries, edited in the Unity inspector.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Biome Database", menuName = "Database/Biomes/Biomes Database")]
public class BiomeDatabase : ScriptableObject
{
    public List<BiomeDatabaseEntry> biomes;

}
