/*
 * Data asset for one resource kind: its inventory type, icon, name identifier, world prefab, and
 * an id that defaults to -1.
 */
using MyBox;
using UnityEngine;

[CreateAssetMenu(fileName = "New Resource", menuName = "Database/Resource/Resource")]
public class ResourceDatabaseEntry : ScriptableObject
{
    public InventoryItem.ResourceType resourceType;
    public Sprite image;
    public string nameIdentifier;

    [Separator("Object")]
    public GameObject resourcePrefab;

    public int id = -1;
}
