/*
 * Data asset for one buildable structure: its type, name, sprites for each state, hunger, resource
 * and unlock costs, id and prefab. MyBox's ConditionalField shows the enemy and active-sprite
 * fields in the inspector only when the type is DemonicArchway.
 */
using System.Collections.Generic;
using MyBox;
using UnityEngine;

[CreateAssetMenu(fileName = "New Constructible", menuName = "Database/Constructibles/Constructible")]
public class ConstructiblesDatabaseEntry : ScriptableObject
{
    public ConstructibleType constructibleType;
    public string constructionName;

    [Separator("Sprites")]
    public Sprite constructionDefault;

    public Sprite constructionGridSprite;
    public Sprite underConstruction;
    public Sprite constructionCanInteract;
    public int hungerCost;

    public List<ResourceCost> resourcesCost;

    public int unlockCost;
    /// <summary>
    /// Defaults to -1 until a real id is set on the asset.
    /// </summary>
    public int id = -1;
    public GameObject constructionPrefab;

    [Separator("Demonic Enemy")]
    [ConditionalField("constructibleType", false, ConstructibleType.DemonicArchway)] public Database.Scripts.EnemyDatabaseEntry demonicEnemy;
    [ConditionalField("constructibleType", false, ConstructibleType.DemonicArchway)] public Sprite demonicActiveSprite;
}

/// <summary>
/// Serializable so a list of resource and amount pairs is stored inside the owning asset.
/// </summary>
[System.Serializable]
public class ResourceCost
{
    public ResourceDatabaseEntry resource;
    public int amount;
}
