/*
 * Asset linking a vegetable and a CloseVegetable to a VegetableBuff; BuffVegetableDatabase orders
 * these entries by id and may rewrite that id.
 */
using UnityEngine;
using Database.Scripts;

[CreateAssetMenu(fileName = "Buff Vegetables", menuName = "Database/Vegetables/Buff Vegetables")]
public class BuffVegetableDatabaseEntry : ScriptableObject
{
    [Space(20)]
    [Header("Vital Information")]
    public int id;
    
    public VegetableDatabaseEntry vegetable;
    public VegetableDatabaseEntry CloseVegetable;
    public VegetableBuff buff;
}
