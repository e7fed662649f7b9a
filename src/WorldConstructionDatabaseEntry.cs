/*
 * A construction asset holding wood, stone and hunger costs, an unlock cost, display data and its
 * prefab; id -1 marks it as not yet numbered.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New World Construction", menuName = "Database/Constructions/World Constructions")]
public class WorldConstructionDatabaseEntry : ScriptableObject
{
    public int id = -1;
    [Space(10)]
    public int woodCost;
    public int stoneCost;
    public int hungerCost;
    public int costToUnlock;
    [Header("Dropdown")]
    public string constructionName;
    public Sprite constructionSprite;
    public WorldConstructionType worldConstructionType;
    [Header("Gameobject to connection")]
    public GameObject prefab;
}
