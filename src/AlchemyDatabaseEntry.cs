/*
 * Recipe asset data: the result is a vegetable or its seed, or a resource when isResource is set,
 * and its cost combines resource amounts with vegetable amounts, each paid as vegetables or seeds.
 */
using Database.Scripts;
using MyBox;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Alchemy Recipe", menuName = "Database/Alchemy/Recipe")]
public class AlchemyDatabaseEntry : ScriptableObject
{
    /// <summary>
    /// -1 marks an unassigned id, which AlchemyDatabase's id tool replaces.
    /// </summary>
    public int id = -1;

    public bool isResource;

    [ConditionalField(nameof(isResource), false, false)]
    public VegetableDatabaseEntry result;

    [ConditionalField(nameof(isResource), false, true)]
    public ResourceDatabaseEntry resource;

    public AlchemyCost cost;

    [Tooltip("True if the result is a seed, False if the result is the vegetable")]
    public bool resultIsSeed;
}

[System.Serializable]
public class AlchemyCost
{
    public List<ResourceCost> resources;
    public List<VegetableCost> vegetables;
}

[System.Serializable]
public class VegetableCost
{
    public VegetableDatabaseEntry vegetable;
    public int amount;
    [Tooltip("True if the cost is a seed, False if the cost is the vegetable")]
    public bool isSeed;
}
