/*
 * Describes one inventory entry as an item kind plus an optional vegetable asset, a resource type
 * and an amount. Which of vegetable and resourceType matters depends on itemType. The getters
 * switch on itemType to fetch an image or a GameStrings key, from the vegetable asset or from the
 * resource entry returned by GameController.databasesController. GetInventorySlotSerializable
 * flattens the entry to integers for saving.
 */
using System;
using Database.Scripts;
using UnityEngine;

[Serializable]
public class InventoryItem
{
    /// <summary>
    /// Seed and Vegetable read vegetable. Every other type reads resourceType or a fixed resource
    /// type.
    /// </summary>
    public ItemType                     itemType;
    /// <summary>
    /// Can be null for non-vegetable items, but the Seed and Vegetable branches dereference it.
    /// </summary>
    public VegetableDatabaseEntry       vegetable;
    public ResourceType                 resourceType;
    public int                          amount;

    /// <summary>
    /// Currency takes GameController.currencysprite, not a database image. Bait, LootBox and
    /// CarnivalBox return an image only when resourceType is one of the types listed under them,
    /// and null otherwise.
    /// </summary>
    public Sprite GetImage()
    {
        switch (itemType)
        {
            case ItemType.Seed:
                return vegetable.seedImage;

            case ItemType.Vegetable:
                return vegetable.inventoryImage;
            
            case ItemType.Resource:
                return GameController.databasesController.GetResourceByType(resourceType).image;
            
            case ItemType.Currency:
                return GameController.currencysprite;

            // Each matched bait type looks up its own resource entry. For example, UncommonBait
            // returns the UncommonBait image.
            case ItemType.Bait:
                if (resourceType == ResourceType.CommonBait)
                {
                    return GameController.databasesController.GetResourceByType(ResourceType.CommonBait).image;
                }
                if (resourceType == ResourceType.UncommonBait)
                {
                    return GameController.databasesController.GetResourceByType(ResourceType.UncommonBait).image;
                }
                if (resourceType == ResourceType.RareBait)
                {
                    return GameController.databasesController.GetResourceByType(ResourceType.RareBait).image;
                }
                else return null;
            
            case ItemType.LootBox:
                if (resourceType == ResourceType.CommonBox)
                {
                    return GameController.databasesController.GetResourceByType(ResourceType.CommonBox).image;
                }
                if (resourceType == ResourceType.UncommonBox)
                {
                    return GameController.databasesController.GetResourceByType(ResourceType.UncommonBox).image;
                }
                if (resourceType == ResourceType.RareBox)
                {
                    return GameController.databasesController.GetResourceByType(ResourceType.RareBox).image;
                }
                else return null;
            
            case ItemType.CarnivalInvitation:
                return GameController.databasesController.GetResourceByType(ResourceType.CarnivalInvitation).image;
            
            case ItemType.CarnivalBox:
                if (resourceType == ResourceType.CarnivalBoxSingle)
                {
                    return GameController.databasesController.GetResourceByType(ResourceType.CarnivalBoxSingle).image;
                }
                if (resourceType == ResourceType.CarnivalBoxStack)
                {
                    return GameController.databasesController.GetResourceByType(ResourceType.CarnivalBoxStack).image;
                }
                else return null;
            
            case ItemType.CarnivalBossBox:
                if (resourceType == ResourceType.CarnivalBoxSingle)
                {
                    return GameController.databasesController.GetResourceByType(ResourceType.CarnivalBossBox).image;
                }
                else return null;
            
            case ItemType.CarnivalTicket:
                return GameController.databasesController.GetResourceByType(ResourceType.CarnivalTicket).image;
            
            case ItemType.DarkCrystal:
                return GameController.databasesController.GetResourceByType(ResourceType.DarkCrystal).image;

            default:
                return null;
        }
    }

    /// <summary>
    /// Seed appends "Seed" to itemName, and resource-backed types use the resource entry's
    /// nameIdentifier as the key. LootBox always uses CommonBox's identifier and CarnivalBox always
    /// uses CarnivalBoxSingle's, so all boxes of a kind share one name.
    /// </summary>
    public string GetName()
    {
        switch (itemType)
        {
            case ItemType.Seed:
                return GameStrings.GetUIString(vegetable.itemName + "Seed");

            case ItemType.Vegetable:
                return GameStrings.GetUIString(vegetable.itemName);
            
            case ItemType.Resource:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(resourceType).nameIdentifier);
            
            case ItemType.Currency:
                // Currency has no resource lookup and uses the fixed key "CurrencyItem".
                return GameStrings.GetUIString("CurrencyItem");
            
            case ItemType.Bait:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(resourceType).nameIdentifier);
            
            case ItemType.LootBox:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(ResourceType.CommonBox).nameIdentifier);
            
            case ItemType.CarnivalInvitation:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(ResourceType.CarnivalInvitation).nameIdentifier);
            
            case ItemType.CarnivalBox:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(ResourceType.CarnivalBoxSingle).nameIdentifier);
            
            case ItemType.CarnivalBossBox:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(ResourceType.CarnivalBossBox).nameIdentifier);
            
            case ItemType.CarnivalTicket:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(ResourceType.CarnivalTicket).nameIdentifier);
            
            case ItemType.DarkCrystal:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(ResourceType.DarkCrystal).nameIdentifier);

            default:
                return null;
        }
    }

    /// <summary>
    /// Uses the same key bases as GetName with "Desc" appended. Unlike GetName, the box types use
    /// their own resourceType here. Types without a case, such as Currency, Bait and DarkCrystal,
    /// return null.
    /// </summary>
    public string GetDescription()
    {
        switch (itemType)
        {
            case ItemType.Seed:
                return GameStrings.GetUIString(vegetable.itemName + "SeedDesc");

            case ItemType.Vegetable:
                return GameStrings.GetUIString(vegetable.itemName + "Desc");
            
            case ItemType.Resource:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(resourceType).nameIdentifier + "Desc");
            
            case ItemType.LootBox:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(resourceType).nameIdentifier + "Desc");
            
            case ItemType.CarnivalInvitation:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(resourceType).nameIdentifier + "Desc");
            
            case ItemType.CarnivalBox:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(resourceType).nameIdentifier + "Desc");
            
            case ItemType.CarnivalBossBox:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(resourceType).nameIdentifier + "Desc");
            
            case ItemType.CarnivalTicket:
                return GameStrings.GetUIString(GameController.databasesController.GetResourceByType(resourceType).nameIdentifier + "Desc");

            default:
                return null;
        }
    }

    /// <summary>
    /// Every type from Seed through CarnivalTicket stacks. None and DarkCrystal fall to default and
    /// do not stack.
    /// </summary>
    public bool IsStackable()
    {
        switch (itemType)
        {
            case ItemType.Seed:
            case ItemType.Vegetable:
            case ItemType.Resource:
            case ItemType.Currency:
            case ItemType.Bait:
            case ItemType.LootBox:
            case ItemType.CarnivalBox:
            case ItemType.CarnivalBossBox:
            case ItemType.CarnivalInvitation:
            case ItemType.CarnivalTicket:
                return true;

            default:
                return false;
        }
    }
    
    /// <summary>
    /// Saved as its integer value by GetInventorySlotSerializable. Reordering or inserting values
    /// changes what existing saves decode to.
    /// </summary>
    public enum ItemType
    {
        None,
        Seed,
        Vegetable,
        Resource,
        Currency,
        Bait,
        LootBox,
        CarnivalInvitation,
        CarnivalBox,
        CarnivalBossBox,
        CarnivalTicket,
        DarkCrystal
    }

    /// <summary>
    /// Also saved as an integer, so the same ordering rule applies.
    /// </summary>
    public enum ResourceType
    {
        Water,
        Wood,
        Stone,
        CommonBait,
        UncommonBait,
        RareBait,
        Currency,
        Plank,
        SoulPlank,
        Brick,
        SoulBrick,
        SoulDust,
        SoulScrap,
        CommonBox,
        UncommonBox,
        RareBox,
        DarkCrystal,
        CarnivalInvitation,
        CarnivalBoxSingle,
        CarnivalBoxStack,
        CarnivalBossBox,
        CarnivalTicket
    }

    /// <summary>
    /// Enums are stored as ints. The vegetable is stored by its itemID, or -1 when vegetable is
    /// null, so the save holds no asset reference.
    /// </summary>
    public InventorySlotSerializable GetInventorySlotSerializable()
    {
        return new InventorySlotSerializable
        {
            itemType = (int)itemType,
            idVegetable = vegetable != null ? vegetable.itemID : -1,
            resourceType = (int)resourceType,
            amount = amount
        };
    }
}
