using UnityEngine;

/// <summary>
/// This class stores all the information needed from vegetables.
/// </summary>
[CreateAssetMenu(fileName = "New Hybrid Vegetables", menuName = "Database/Vegetables/Hybrid Vegetables")]
public class HybridVegetableDatabaseEntry : ScriptableObject
{
    /// <summary>
    /// The default id here is 0, not -1, so a new asset looks as if it already holds slot 0.
    /// </summary>
    [Space(20)][Header("Vital Information")]
    public int id;

    public Database.Scripts.VegetableDatabaseEntry parentA;
    public Database.Scripts.VegetableDatabaseEntry parentB;
    public Database.Scripts.VegetableDatabaseEntry child;


    /// <summary>
    /// Whole number. Its scale and how it is read are not set here.
    /// </summary>
    public int probability;
}
