/*
 * Acts as a trigger around a player that starts ItemWorld pickups homing toward that player.
 * Normally any entering pickup homes when the inventory has room for one of it. When
 * triggerSoulstone is set, only Currency and DarkCrystal home, without a space check.
 * OnTriggerStay also pulls in such items that are already inside and not yet homing.
 */
using UnityEngine;
using Player;

public class LootScoop : MonoBehaviour
{
    public PlayerController playerController;
    public bool triggerSoulstone = false;
    
    void OnTriggerEnter(Collider other)
    {
        var itemWorld = other.GetComponent<ItemWorld>();
       
        if (itemWorld)
        {
            // Pickups whose parent carries a WaterDroplet are never pulled.
            if (itemWorld.gameObject.transform.parent.GetComponent<WaterDroplet>())
            {
                return;
            }
        
            if (triggerSoulstone && itemWorld.itemType != InventoryItem.ItemType.Currency
                && itemWorld.itemType != InventoryItem.ItemType.DarkCrystal)
            {
                return;
            }

            // This single-unit item exists only for the ThereIsSpaceForItem check.
            InventoryItem item = new InventoryItem
            {
                itemType        = itemWorld.itemType,
                amount          = 1,
                resourceType    = itemWorld.resourceType,
                vegetable       = itemWorld.vegetableDatabaseEntry
            };

            if (triggerSoulstone)
            {
                itemWorld.player = playerController;
                itemWorld.MoveTowardsPlayer();
                return;
            }
            
            if (playerController.inventory.ThereIsSpaceForItem(item))
            {
                itemWorld.player = playerController;
                itemWorld.MoveTowardsPlayer();
            }
        }
    }

    /// <summary>
    /// Only soulstone mode uses this. It catches currency or crystals that sat inside the trigger
    /// before triggerSoulstone was set. The IsMovingTowardsPlayer check avoids re-assigning pickups
    /// that are already homing on every frame.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (!triggerSoulstone)
        {
            return;
        }
        
        var itemWorld = other.GetComponent<ItemWorld>();
       
        if (itemWorld && !itemWorld.IsMovingTowardsPlayer())
        {
            if (itemWorld.itemType != InventoryItem.ItemType.Currency
                && itemWorld.itemType != InventoryItem.ItemType.DarkCrystal)
            {
                return;
            }
            
            InventoryItem item = new InventoryItem
            {
                itemType        = itemWorld.itemType,
                amount          = 1,
                resourceType    = itemWorld.resourceType,
                vegetable       = itemWorld.vegetableDatabaseEntry
            };

            if (triggerSoulstone)
            {
                itemWorld.player = playerController;
                itemWorld.MoveTowardsPlayer();
                return;
            }
            
            if (playerController.inventory.ThereIsSpaceForItem(item))
            {
                itemWorld.player = playerController;
                itemWorld.MoveTowardsPlayer();
            }
        }
    }
}
