/*
 * Keeps one player's inventory as a list of item stacks, capped at maxItems entries. AddItem
 * merges a stackable item into a matching stack or takes a new slot if the count is below the cap.
 * The match uses the vegetable ID for seeds and vegetables and the resource type for most other
 * kinds. The removal methods subtract from the matching stack and drop it once its amount reaches
 * zero or less, and most changes raise OnItemListChanged so listeners can redraw.
 * InstantiateInventory must run before any other call, since it creates itemList and stores the
 * use callback; GetInventorySerializable and DeserializeInventory turn the list into save slots
 * and back through AddItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Database;
using Database.Scripts;
using Player;
using UnityEngine;

public class Inventory : MonoBehaviour
{

    /// <summary>
    /// Owner of this inventory. AddItem compares it with GameController.player and
    /// GameController.coopPlayer to pick which HUD shows the full-inventory text. It is also passed
    /// along with mission actions and used to refresh the seed display, so it must be set before
    /// items are added or used.
    /// </summary>
    [HideInInspector] public PlayerController playerAssociated;
    
    /// <summary>
    /// Live list of stacks. A stackable kind normally has one entry whose amount grows, while each
    /// non-stackable item takes its own entry. The Count of this list is what gets compared with
    /// maxItems, so a stack of any size uses one slot.
    /// </summary>
    public List<InventoryItem> itemList;
    /// <summary>
    /// Callback set by InstantiateInventory and run by UseItem. It stays null until
    /// InstantiateInventory has run.
    /// </summary>
    private Action<InventoryItem> useItemAction;
    /// <summary>
    /// Raised after additions and removals so listeners can redraw. Some removal paths raise it
    /// once per matched stack, and DeserializeInventory raises it once per loaded slot.
    /// </summary>
    public event EventHandler OnItemListChanged;

    /// <summary>
    /// Stores the use callback and replaces itemList with a new empty list, so calling it again
    /// discards every stack already held.
    /// </summary>
    public void InstantiateInventory( Action<InventoryItem> useItemAction)
    {
        this.useItemAction = useItemAction;

        itemList = new List<InventoryItem>();

    }

    /// <summary>
    /// Returns true when the item was merged or stored, and false only when a new slot was needed
    /// and the list already holds maxItems entries. In that case the matching HUD shows its
    /// full-inventory text and nothing else happens: no event, no unlock and no mission action.
    /// When deserializing is true, the mission Collect action is skipped, so loading a save does
    /// not count as collecting. Example: a Wood stack of 3 plus an added Wood of 2 becomes 5, the
    /// slot count stays the same, and the method returns true.
    /// </summary>
    public bool AddItem(InventoryItem item, bool deserializing = false)
    {
        
        // Stackable items first look for an existing stack of the same kind. The incoming object
        // is not stored when a match is found; only its amount is added to the stack already in
        // the list.
        if(item.IsStackable())
        {
            bool itemAlreadyInInventory = false;
            
            // The loop does not stop at the first match, so every entry that matches gets the
            // amount added.
            foreach(InventoryItem inventoryItem in itemList)
            {
                if(inventoryItem.itemType == item.itemType )
                {
                    switch (inventoryItem.itemType)
                    {
                        // Currency never merges into a list entry here. The check below also keeps
                        // a stackable Currency item out of the list; its amount goes to
                        // GameController instead.
                        case InventoryItem.ItemType.Currency:
                            break;
                        // Seeds and vegetables stack per vegetable, so two seeds with different
                        // itemID values take two slots.
                        case InventoryItem.ItemType.Seed:
                            if(inventoryItem.vegetable.itemID == item.vegetable.itemID)
                            {
                                inventoryItem.amount += item.amount;
                                itemAlreadyInInventory = true;
                            }
                            break;
                        case InventoryItem.ItemType.Vegetable:
                            if(inventoryItem.vegetable.itemID == item.vegetable.itemID)
                            {
                                inventoryItem.amount += item.amount;
                                itemAlreadyInInventory = true;
                            }
                            break;
                        // Resource, Bait, LootBox and the carnival kinds stack per resourceType
                        // within the same itemType.
                        case InventoryItem.ItemType.Resource:
                            if(inventoryItem.resourceType == item.resourceType )
                            {
                                inventoryItem.amount += item.amount;
                                itemAlreadyInInventory = true;
                            }
                            break;
                        case InventoryItem.ItemType.Bait:
                            if (inventoryItem.resourceType == item.resourceType)
                            {
                                inventoryItem.amount += item.amount;
                                itemAlreadyInInventory = true;
                            }
                            break;
                        case InventoryItem.ItemType.LootBox:
                            if (inventoryItem.resourceType == item.resourceType)
                            {
                                inventoryItem.amount += item.amount;
                                itemAlreadyInInventory = true;
                            }
                            break;
                        case InventoryItem.ItemType.CarnivalInvitation:
                            if (inventoryItem.resourceType == item.resourceType)
                            {
                                inventoryItem.amount += item.amount;
                                itemAlreadyInInventory = true;
                            }
                            break;
                        case InventoryItem.ItemType.CarnivalBox:
                            if (inventoryItem.resourceType == item.resourceType)
                            {
                                inventoryItem.amount += item.amount;
                                itemAlreadyInInventory = true;
                            }
                            break;
                        // Carnival tickets match on item type alone, so every ticket added goes
                        // into one stack.
                        case InventoryItem.ItemType.CarnivalTicket:
                            inventoryItem.amount += item.amount;
                            itemAlreadyInInventory = true;
                            break;
                        // Any other item type also stacks on type alone.
                        default:
                            inventoryItem.amount += item.amount;
                            itemAlreadyInInventory = true;
                            break;
                    }
                }
            }

            // Only a stackable item with no matching stack needs a free slot. The Currency
            // exclusion means a stackable currency item never takes a slot, even when the list is
            // full.
            if (!itemAlreadyInInventory && item.itemType != InventoryItem.ItemType.Currency)
            {
                // The slot limit compares the number of entries, not the summed amounts. With
                // maxItems 25 and 25 entries, a new kind is refused, but adding more of an
                // existing stack still works.
                if (itemList.Count < maxItems)
                {
                    itemList.Add(item);
                }
                else
                {

                    // The full-inventory message goes to the HUD of whichever player owns this
                    // inventory. If the owner is neither the main player nor the coop player, no
                    // message is shown, but false is still returned.
                    if (GameController.player == playerAssociated)
                    {

                        GameController.HUD_Controller_Player.EnableInvFullText();
                    }
                    else if (GameController.coopPlayer && GameController.coopPlayer == playerAssociated)
                    {

                        GameController.HUD_Controller_Coop.EnableInvFullText();

                    }

                    return false;
                }
            }
        }
        else
        {

            // Non-stackable items always need their own slot, under the same limit and with the
            // same full-inventory handling as above.
            if (itemList.Count < maxItems)
            {
                itemList.Add(item);
            }
            else
            {

                if (GameController.player == playerAssociated)
                {
                    GameController.HUD_Controller_Player.EnableInvFullText();
                }
                else if (GameController.coopPlayer && GameController.coopPlayer == playerAssociated)
                {

                    GameController.HUD_Controller_Coop.EnableInvFullText();

                }

                return false;
            }
        }
        
        // Raised once for both a merge and a new slot, before the side effects below.
        OnItemListChanged?.Invoke(this, EventArgs.Empty);

        // The first time a vegetable or seed with a given itemID reaches any inventory, its ID is
        // recorded in the saved unlock list. The Veggiepedia notice is then shown on the main HUD,
        // and on the coop HUD when a coop player exists. Later additions of the same ID skip this
        // block because of the Contains check.
        if (item.vegetable != null && !SaveStateBehaviour.instance.gameStateSave.listVeggiesUnlocked.Contains(item.vegetable.itemID))
        {
            SaveStateBehaviour.instance.gameStateSave.listVeggiesUnlocked.Add(item.vegetable.itemID);
            
            GameController.HUD_Controller_Player.NotificationVeggiepedia(true);

            if (GameController.coopPlayer)
            {
                GameController.HUD_Controller_Coop.NotificationVeggiepedia(true);
            }
            
            // The extra HUD notification entry is added by the coroutine after its short wait, not
            // in this call.
            StartCoroutine(NotifNewEntryVeggiepedia());
    
            
            // The achievement unlocks once the number of unlocked IDs is at least the number of
            // entries in the vegetable database. Example: with 30 database entries, the 30th
            // distinct ID triggers it.
            if (SaveStateBehaviour.instance.gameStateSave.listVeggiesUnlocked.Count >= GameController.databasesController.vegetableDatabase.items.Count)
            {
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.ALL_VEGGIES);
            }
        }

        // Seed additions refresh the owner's seed display, when the owner has one, so it reflects
        // the new count.
        if (item.itemType == InventoryItem.ItemType.Seed && playerAssociated.seedContent_Controller)
        {
            playerAssociated.seedContent_Controller.UpdateSeedContent();
        }

        // Currency amounts are credited to the global total, and the currency-changed event is
        // then raised for listeners of that total.
        if (item.itemType == InventoryItem.ItemType.Currency)
        {
            GameController.AddCurrency(item.amount);
            GameController.CallOnCurrencyChangedEvent();
        }

        if(!deserializing)
        {
            GameController.PlayerDidAnAction(MissionActionType.Collect, playerAssociated, item);
        }
        
        return true;
    }

    /// <summary>
    /// Predicts whether AddItem could take this item without hitting the full-inventory branch,
    /// using the same matching rules but changing nothing. It returns true at once for a stackable
    /// item whose stack exists; otherwise it returns true only if the entry count is below
    /// maxItems. Currency has no case here and so falls to the default, which matches on type
    /// alone.
    /// </summary>
    public bool ThereIsSpaceForItem( InventoryItem item)
    {
        if(item.IsStackable())
        {
            bool itemAlreadyInInventory = false;

            foreach (InventoryItem inventoryItem in itemList)
            {
                if (inventoryItem.itemType == item.itemType)
                {
                    switch (inventoryItem.itemType)
                    {
                        case InventoryItem.ItemType.Seed:
                            if (inventoryItem.vegetable.itemID == item.vegetable.itemID)
                            {
                                itemAlreadyInInventory = true;

                            }
                            break;
                        case InventoryItem.ItemType.Vegetable:
                            if (inventoryItem.vegetable.itemID == item.vegetable.itemID)
                            {
                                itemAlreadyInInventory = true;

                            }
                            break;
                        case InventoryItem.ItemType.Resource:
                            if (inventoryItem.resourceType == item.resourceType)
                            {
                                itemAlreadyInInventory = true;

                            }
                            break;
                        case InventoryItem.ItemType.Bait:
                            if (inventoryItem.resourceType == item.resourceType)
                            {
                                itemAlreadyInInventory = true;

                            }
                            break;
                        case InventoryItem.ItemType.LootBox:
                            if (inventoryItem.resourceType == item.resourceType)
                            {
                                itemAlreadyInInventory = true;

                            }
                            break;
                        case InventoryItem.ItemType.CarnivalInvitation:
                            if (inventoryItem.resourceType == item.resourceType)
                            {
                                itemAlreadyInInventory = true;

                            }
                            break;
                        case InventoryItem.ItemType.CarnivalBox:
                            if (inventoryItem.resourceType == item.resourceType)
                            {
                                itemAlreadyInInventory = true;

                            }
                            break;
                        case InventoryItem.ItemType.CarnivalTicket:
                            itemAlreadyInInventory = true;

                            break;
                        default:
                            itemAlreadyInInventory = true;

                            break;
                    }
                }
            }

            if (!itemAlreadyInInventory)
            {
                // No matching stack means a new slot would be needed. Example: 24 entries with
                // maxItems 25 gives true; 25 entries gives false.
                return itemList.Count < maxItems;
            }
        }
        else
        {
            return itemList.Count < maxItems;
        }

        return true;
    }

    /// <summary>
    /// Recomputes the slot limit from the inventory boon. A value of -1 for
    /// currentIncreaseInventoryUnlocked means no boon is active, so the base 25 applies. Otherwise
    /// the boon's modifier value is added and truncated to int; for example, a value of 10 gives
    /// 35. Lowering the limit does not remove entries already held. The change event is raised
    /// afterwards so the slot display can update.
    /// </summary>
    public void UpdateMaxItems()

    {
        if (GameController.currentIncreaseInventoryUnlocked == -1 )
        {
            maxItems = 25;
        }
        else
        {

            maxItems = 25 + (int)GameController.GetCurrentUnlockedBoonByType(BuffModifierType.IncreaseInventory).valueToBeAddedToModifier;

        }
        OnItemListChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Runs from AddItem after a new Veggiepedia unlock. It waits 0.01 seconds of scaled game time,
    /// then adds a Veggiepedia notification entry to the main HUD, and to the coop HUD when a coop
    /// player exists.
    /// </summary>
    IEnumerator NotifNewEntryVeggiepedia()
    {
        yield return new WaitForSeconds(0.01f);

        GameController.HUD_Controller_Player.AddVeggiepediaNotification();

        if (GameController.coopPlayer)
        {
            GameController.HUD_Controller_Coop.AddVeggiepediaNotification();
        }
    }
    
    /// <summary>
    /// Subtracts item.amount from the matching stack and removes that stack once it reaches zero or
    /// less. Example: Water 3 minus 1 leaves 2, while Water 1 minus 1 leaves 0, so the entry is
    /// dropped. Non-stackable items are removed as the given instance through List.Remove. When
    /// nothing matches, the list is unchanged, but the change event is still raised.
    /// </summary>
    public void RemoveItem(InventoryItem item)
    {
        if(item.IsStackable())
        {
            InventoryItem itemInList = null;

            // Amounts are changed inside the loop, but the entry is removed only after the loop,
            // because removing from a list during its own foreach would throw.
            foreach (InventoryItem inventoryItem in itemList)
            {
                if (inventoryItem.itemType == item.itemType)
                {
                    // CarnivalTicket has no branch here. It falls into the final else and is
                    // matched on item type alone, as tickets share one stack.
                    if (inventoryItem.itemType == InventoryItem.ItemType.Vegetable)
                    {
                        if(inventoryItem.vegetable.itemID == item.vegetable.itemID)
                        {
                            inventoryItem.amount -= item.amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else if (inventoryItem.itemType == InventoryItem.ItemType.Seed)
                    {
                        if (inventoryItem.vegetable.itemID == item.vegetable.itemID)
                        {
                            inventoryItem.amount -= item.amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else if (inventoryItem.itemType == InventoryItem.ItemType.Resource)
                    {
                        if (inventoryItem.resourceType == item.resourceType)
                        {
                            inventoryItem.amount -= item.amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else if (inventoryItem.itemType == InventoryItem.ItemType.Bait)
                    {
                        if (inventoryItem.resourceType == item.resourceType)
                        {
                            inventoryItem.amount -= item.amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else if (inventoryItem.itemType == InventoryItem.ItemType.LootBox)
                    {
                        if (inventoryItem.resourceType == item.resourceType)
                        {
                            inventoryItem.amount -= item.amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else if (inventoryItem.itemType == InventoryItem.ItemType.CarnivalInvitation)
                    {
                        if (inventoryItem.resourceType == item.resourceType)
                        {
                            inventoryItem.amount -= item.amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else if (inventoryItem.itemType == InventoryItem.ItemType.CarnivalBox)
                    {
                        if (inventoryItem.resourceType == item.resourceType)
                        {
                            inventoryItem.amount -= item.amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else
                    {
                        inventoryItem.amount -= item.amount;

                        itemInList = inventoryItem;
                    }
                }
                
            }

            // If more than one entry matched, itemInList holds only the last one, and only that
            // entry is checked for removal.
            if (itemInList != null)
            {
                if (itemInList.amount <= 0)
                {
                    itemList.Remove(itemInList);

                }

            }
        }
        else
        {
            itemList.Remove(item);
        }

        OnItemListChanged?.Invoke(this, EventArgs.Empty);

    }

    /// <summary>
    /// Like RemoveItem but takes the amount as a separate argument, and it handles only stackable
    /// items; a non-stackable item changes nothing. The change event is raised whether or not any
    /// stack matched.
    /// </summary>
    public void RemoveItemAmount(InventoryItem item, int amount)
    {
        
        if (item.IsStackable())
        {
            InventoryItem itemInList = null;

            // The loop walks a copy from ToArray, so itemList.Remove below does not disturb the
            // loop.
            foreach (InventoryItem inventoryItem in itemList.ToArray())
            {
                if (inventoryItem.itemType == item.itemType)
                {
                    if (inventoryItem.itemType == InventoryItem.ItemType.Vegetable)
                    {
                        if (inventoryItem.vegetable.itemID == item.vegetable.itemID)
                        {
                            inventoryItem.amount -= amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else if (inventoryItem.itemType == InventoryItem.ItemType.Seed)
                    {
                        if (inventoryItem.vegetable.itemID == item.vegetable.itemID)
                        {
                            inventoryItem.amount -= amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else if (inventoryItem.itemType == InventoryItem.ItemType.Resource)
                    {
                        if (inventoryItem.resourceType == item.resourceType)
                        {
                            inventoryItem.amount -= amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else if (inventoryItem.itemType == InventoryItem.ItemType.Bait)
                    {
                        if (inventoryItem.resourceType == item.resourceType)
                        {
                            inventoryItem.amount -= amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else if (inventoryItem.itemType == InventoryItem.ItemType.LootBox)
                    {
                        if (inventoryItem.resourceType == item.resourceType)
                        {
                            inventoryItem.amount -= amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else if (inventoryItem.itemType == InventoryItem.ItemType.CarnivalInvitation)
                    {
                        if (inventoryItem.resourceType == item.resourceType)
                        {
                            inventoryItem.amount -= amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else if (inventoryItem.itemType == InventoryItem.ItemType.CarnivalBox)
                    {
                        if (inventoryItem.resourceType == item.resourceType)
                        {
                            inventoryItem.amount -= amount;

                            itemInList = inventoryItem;
                        }
                    }
                    else if (inventoryItem.itemType == InventoryItem.ItemType.CarnivalTicket)
                    {
                        inventoryItem.amount -= amount;

                        itemInList = inventoryItem;
                    }
                    else
                    {
                        inventoryItem.amount -= amount;

                        itemInList = inventoryItem;
                    }

                    

                    // The enclosing foreach walks a copy of itemList, so the empty entry can be
                    // removed here.
                    if (itemInList != null)
                    {
                        if (itemInList.amount <= 0)
                        {
                            itemList.Remove(itemInList);

                        }

                    }

                    
                }
                
            }

        }


        OnItemListChanged?.Invoke(this, EventArgs.Empty);


    }

    /// <summary>
    /// Subtracts amount from Resource or Bait stacks whose resourceType matches the entry. Stacks
    /// holding a vegetable are skipped. The event is raised once for each matching stack, whether
    /// or not that stack was removed.
    /// </summary>
    public void RemoveResourceAmount(ResourceDatabaseEntry resourceDatabaseEntry, int amount)
    {

        // Walking from the last index down means RemoveAt(i) only shifts entries that were already
        // visited. Example: removing index 5 of 8 leaves indexes 0 to 4 still to visit, all
        // unmoved.
        for (int i = itemList.Count - 1; i >= 0; i--)
        {
            InventoryItem item = itemList[i];
            
            if (item.vegetable != null)
                continue;
            
            if (item.itemType == InventoryItem.ItemType.Resource || item.itemType == InventoryItem.ItemType.Bait)
            {

                if (item.resourceType == resourceDatabaseEntry.resourceType)
                {
                    
                    item.amount -= amount;
                    
                    if (item.amount <= 0)
                    {
                        itemList.RemoveAt(i);

                    }
                    
            
                    OnItemListChanged?.Invoke(this, EventArgs.Empty);

                }

            }
                
            
        }
        

        
    }
    
    /// <summary>
    /// Same backward walk as RemoveResourceAmount, but only Bait stacks match. Here the change
    /// event is raised only when a stack is emptied and removed, so a partial use raises no event.
    /// </summary>
    public void RemoveBaitAmount(ResourceDatabaseEntry resourceDatabaseEntry, int amount)
    {

        for (int i = itemList.Count - 1; i >= 0; i--)
        {
            InventoryItem item = itemList[i];
            
            if (item.vegetable != null)
                continue;

            if (item.itemType == InventoryItem.ItemType.Bait)
            {

                if (item.resourceType == resourceDatabaseEntry.resourceType)
                {

                    item.amount -= amount;

                    if (item.amount <= 0)
                    {
                        itemList.Remove(item);

                        OnItemListChanged?.Invoke(this, EventArgs.Empty);

                    }

                    

                }

            }


        }




    }
    
    /// <summary>
    /// Subtracts amount from the Vegetable stack whose itemID matches the entry, removes it at zero
    /// or less, and raises the event for each matching stack. Entries without a vegetable are
    /// skipped before the type test.
    /// </summary>
    public void RemoveVegetableAmount(VegetableDatabaseEntry vegetableDatabaseEntry, int amount)
    {

        for (int i = 0; i < itemList.Count; i++)
        {
            InventoryItem item = itemList[i];

            if (item.vegetable == null)
                continue;

            if (item.itemType == InventoryItem.ItemType.Vegetable)
            {
                
                if (item.vegetable.itemID == vegetableDatabaseEntry.itemID)
                {

                    item.amount -= amount;

                    if (item.amount <= 0)
                    {
                        itemList.Remove(item);

                    }

                    OnItemListChanged?.Invoke(this, EventArgs.Empty);

                }

            }


        }




    }
    
    /// <summary>
    /// Same as RemoveVegetableAmount but for Seed stacks. It matches by itemID, so any seed stack
    /// of that vegetable is reduced.
    /// </summary>
    public void RemoveSeedAmount(VegetableDatabaseEntry vegetableDatabaseEntry, int amount)
    {

        for (int i = 0; i < itemList.Count; i++)
        {
            InventoryItem item = itemList[i];

            if (item.vegetable == null)
                continue;

            if (item.itemType == InventoryItem.ItemType.Seed)
            {
                
                if (item.vegetable.itemID == vegetableDatabaseEntry.itemID)
                {

                    item.amount -= amount;

                    if (item.amount <= 0)
                    {
                        itemList.Remove(item);

                    }
                    OnItemListChanged?.Invoke(this, EventArgs.Empty);
                }

            }


        }




    }

    /// <summary>
    /// Uses one water through RemoveItem and reports one UseResource action to the mission system.
    /// Under DryWinds weather, a second unit is removed and reported. Example: with 5 water, a
    /// normal use leaves 4 and a DryWinds use leaves 3. HasWater requires more than one unit under
    /// DryWinds.
    /// </summary>
    public void UseOneUnitWater()
    {

        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Resource, resourceType = InventoryItem.ResourceType.Water
        ,amount = 1});

        GameController.PlayerDidAnAction(MissionActionType.UseResource, playerAssociated, InventoryItem.ResourceType.Water);

        if (GameController.currentBiome.weather.type == WeatherType.DryWinds)
        {
            
            RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Resource, resourceType = InventoryItem.ResourceType.Water
                ,amount = 1});
            
            GameController.PlayerDidAnAction(MissionActionType.UseResource, playerAssociated, InventoryItem.ResourceType.Water);
            
        }
        
        
        
    }
    
    /// <summary>
    /// Removes one unit of the given bait kind through RemoveItem. It does not report a mission
    /// action, unlike the water and building-material uses.
    /// </summary>
    public void UseOneUnitBait(InventoryItem.ResourceType baitType)
    {

        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Bait, resourceType = baitType
            ,amount = 1});

    }

    /// <summary>
    /// Removes amount wood as a single subtraction, then reports one UseResource action per unit.
    /// Example: amount 3 reduces the stack by 3 and makes three mission calls. The count is not
    /// checked here; HasWoodAmount can be called first.
    /// </summary>
    public void UseWood(int amount)
    {

        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Resource, resourceType = InventoryItem.ResourceType.Wood
        ,amount = amount});

        for (int i = 0; i < amount; i++)
        {
            GameController.PlayerDidAnAction(MissionActionType.UseResource, playerAssociated, InventoryItem.ResourceType.Wood);

        }
        
    }


    /// <summary>
    /// Same pattern as UseWood for stone: one removal of amount, then amount separate mission
    /// reports.
    /// </summary>
    public void UseStone(int amount)
    {

        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Resource, resourceType = InventoryItem.ResourceType.Stone
        ,amount = amount});
        
        for (int i = 0; i < amount; i++)
        {
            GameController.PlayerDidAnAction(MissionActionType.UseResource, playerAssociated, InventoryItem.ResourceType.Stone);

        }

    }

    /// <summary>
    /// Same pattern as UseWood for planks.
    /// </summary>
    public void UsePlank(int amount)
    {

        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Resource, resourceType = InventoryItem.ResourceType.Plank
        ,amount = amount});
        
        for (int i = 0; i < amount; i++)
        {
            GameController.PlayerDidAnAction(MissionActionType.UseResource, playerAssociated, InventoryItem.ResourceType.Plank);

        }

    }
    
    /// <summary>
    /// Same pattern as UseWood for soul planks.
    /// </summary>
    public void UseSoulPlank(int amount)
    {

        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Resource, resourceType = InventoryItem.ResourceType.SoulPlank
        ,amount = amount});

        for (int i = 0; i < amount; i++)
        {
            GameController.PlayerDidAnAction(MissionActionType.UseResource, playerAssociated, InventoryItem.ResourceType.SoulPlank);

        }
        
    }

    /// <summary>
    /// Same pattern as UseWood for bricks.
    /// </summary>
    public void UseBrick(int amount)
    {

        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Resource, resourceType = InventoryItem.ResourceType.Brick
        ,amount = amount});
        
        for (int i = 0; i < amount; i++)
        {
            GameController.PlayerDidAnAction(MissionActionType.UseResource, playerAssociated, InventoryItem.ResourceType.Brick);

        }

    }
    
    /// <summary>
    /// Same pattern as UseWood for soul bricks.
    /// </summary>
    public void UseSoulBrick(int amount)
    {

        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Resource, resourceType = InventoryItem.ResourceType.SoulBrick
            ,amount = amount});
        
        for (int i = 0; i < amount; i++)
        {
            GameController.PlayerDidAnAction(MissionActionType.UseResource, playerAssociated, InventoryItem.ResourceType.SoulBrick);

        }

    }

    /// <summary>
    /// Same pattern as UseWood for soul dust.
    /// </summary>
    public void UseSoulDust(int amount)
    {

        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Resource, resourceType = InventoryItem.ResourceType.SoulDust
            ,amount = amount});
        
        for (int i = 0; i < amount; i++)
        {
            GameController.PlayerDidAnAction(MissionActionType.UseResource, playerAssociated, InventoryItem.ResourceType.SoulDust);

        }

    }

    /// <summary>
    /// Same pattern as UseWood for soul scrap.
    /// </summary>
    public void UseSoulScrap(int amount)
    {

        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Resource, resourceType = InventoryItem.ResourceType.SoulScrap
            ,amount = amount});
        
        for (int i = 0; i < amount; i++)
        {
            GameController.PlayerDidAnAction(MissionActionType.UseResource, playerAssociated, InventoryItem.ResourceType.SoulScrap);

        }

    }

    /// <summary>
    /// Removes one seed of this vegetable, then refreshes the owner's seed display. Unlike the
    /// AddItem path, it does not check whether the owner has a seed display first.
    /// </summary>
    public void UseSeed(VegetableDatabaseEntry vegetable)
    {
        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Seed, vegetable = vegetable
            ,amount = 1});
            
        playerAssociated.seedContent_Controller.UpdateSeedContent();
    }
    
    /// <summary>
    /// Uses the whole seed stack for this vegetable. The amount comes from HowMuchSeeds, so the
    /// stack reaches zero and RemoveItem drops the entry. HowMuchSeeds runs first and needs that
    /// stack to exist.
    /// </summary>
    public void UseSeedStack(VegetableDatabaseEntry vegetable)
    {
        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Seed, vegetable = vegetable
            ,amount = HowMuchSeeds(vegetable)});
            
        playerAssociated.seedContent_Controller.UpdateSeedContent();
        
    }
    
    /// <summary>
    /// Removes amount from a Currency entry in itemList through RemoveItem. It does not touch the
    /// global total that AddItem credits through GameController.AddCurrency.
    /// </summary>
    public void UseCurrency(int amount)
    {
        
        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.Currency, amount = amount});
        
    }

    /// <summary>
    /// Passes the item to the callback stored by InstantiateInventory; the inventory itself changes
    /// nothing here.
    /// </summary>
    public void UseItem(InventoryItem item)
    {
        useItemAction(item);
    }
    
    /// <summary>
    /// Returns the live list, not a copy, so changes made by the caller change the inventory
    /// directly and raise no event.
    /// </summary>
    public List<InventoryItem> GetItemList()
    {
        return itemList;
    }
    
    /// <summary>
    /// True when at least one Seed stack of any vegetable exists.
    /// </summary>
    public bool HasSeeds()
    {

        return itemList.Find(x => x.itemType == InventoryItem.ItemType.Seed) == null ? false : true;
    }

    /// <summary>
    /// Returns the amount of the Seed stack whose vegetable is this same entry, compared by
    /// reference. Find returns null when no such stack exists, and reading amount on that throws,
    /// so a matching stack must exist.
    /// </summary>
    public int HowMuchSeeds(VegetableDatabaseEntry vegetable)
    {

        return itemList.Find(x => (x.itemType == InventoryItem.ItemType.Seed) && (x.vegetable == vegetable)).amount;
    }

    /// <summary>
    /// True when a water stack exists, except under DryWinds, where more than one unit is needed
    /// because UseOneUnitWater then takes two. Example: 1 water under DryWinds returns false, and 2
    /// returns true.
    /// </summary>
    public bool HasWater()
    {
        InventoryItem item = itemList.Find(x => x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Water);

        if (item == null)
        {
            return false;
        }
        else
        {
            if (GameController.currentBiome.weather.type == WeatherType.DryWinds)
            {
                return GetItemQuantity(item) > 1;
            }
            else
            {
                return true;
            }
        }
    }
    
    /// <summary>
    /// The Has methods for resources and bait only test whether a stack of that kind exists, not
    /// how many units it holds.
    /// </summary>
    public bool HasWood()
    {
        return itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Wood) == null ? false : true;

    }
    
    public bool HasPlank()
    {
        return itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Plank) == null ? false : true;

    }
    
    public bool HasSoulPlank()
    {
        return itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.SoulPlank) == null ? false : true;

    }
    
    public bool HasStone()
    {
        return itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Stone) == null ? false : true;

    }
    
    public bool HasBrick()
    {
        return itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Brick) == null ? false : true;

    }
    
    public bool HasSoulBrick()
    {
        return itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.SoulBrick) == null ? false : true;

    }
    
    public bool HasSoulDust()
    {
        return itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.SoulDust) == null ? false : true;

    }
    
    public bool HasSoulScrap()
    {
        return itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.SoulScrap) == null ? false : true;

    }
    public bool HasCommonBait()
    {
        return itemList.Find(x => x.itemType == InventoryItem.ItemType.Bait && x.resourceType == InventoryItem.ResourceType.CommonBait) == null ? false : true;

    }
    public bool HasUncommonBait()
    {
        return itemList.Find(x => x.itemType == InventoryItem.ItemType.Bait && x.resourceType == InventoryItem.ResourceType.UncommonBait) == null ? false : true;

    }
    public bool HasRareBait()
    {
        return itemList.Find(x => x.itemType == InventoryItem.ItemType.Bait && x.resourceType == InventoryItem.ResourceType.RareBait) == null ? false : true;

    }
    
    /// <summary>
    /// True when the wood stack holds at least amount units. A missing stack returns false even
    /// when amount is 0 or less.
    /// </summary>
    public bool HasWoodAmount( int amount)
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Wood);

        if (item == null)
        {
            return false;
        }
        else
        {
            if(item.amount < amount)
            {
                return false;
            }
            
            return true;
        }
        

    }
    
    /// <summary>
    /// The Get...Amount methods return the stack's amount, or 0 when no stack of that kind exists.
    /// </summary>
    public int GetWoodAmount()
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Wood);

        if (item == null)
        {
            return 0;
        }
        else
        {
            return item.amount;
        }
        

    }
    
    /// <summary>
    /// Same test as HasWoodAmount for stone: at least amount units in an existing stack.
    /// </summary>
    public bool HasStoneAmount( int amount)
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Stone);

        if (item == null)
        {
            return false;
        }
        else
        {
            if(item.amount < amount)
            {
                return false;
            }
            
            return true;
        }
        

    }

    public int GetStoneAmount()
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Stone);

        if (item == null)
        {
            return 0;
        }
        else
        {
            return item.amount;
        }
        

    }
    
    /// <summary>
    /// Same test as HasWoodAmount for bricks.
    /// </summary>
    public bool HasBrickAmount( int amount)
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Brick);

        if (item == null)
        {
            return false;
        }
        else
        {
            if(item.amount < amount)
            {
                return false;
            }
            
            return true;
        }
        

    }
    
    public int GetBrickAmount()
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Brick);

        if (item == null)
        {
            return 0;
        }
        else
        {
            return item.amount;
        }
        

    }
    
    /// <summary>
    /// Same test as HasWoodAmount for soul bricks.
    /// </summary>
    public bool HasSoulBrickAmount( int amount)
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.SoulBrick);

        if (item == null)
        {
            return false;
        }
        else
        {
            if(item.amount < amount)
            {
                return false;
            }
            
            return true;
        }
        

    }
    
    public int GetSoulBrickAmount()
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.SoulBrick);

        if (item == null)
        {
            return 0;
        }
        else
        {
            return item.amount;
        }
        

    }
    
    /// <summary>
    /// Same test as HasWoodAmount for planks.
    /// </summary>
    public bool HasPlankAmount( int amount)
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Plank);

        if (item == null)
        {
            return false;
        }
        else
        {
            if(item.amount < amount)
            {
                return false;
            }
            
            return true;
        }
        

    }

    public int GetPlankAmount()
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Plank);

        if (item == null)
        {
            return 0;
        }
        else
        {
            return item.amount;
        }
        

    }
    
    /// <summary>
    /// Same test as HasWoodAmount for soul planks.
    /// </summary>
    public bool HasSoulPlankAmount( int amount)
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.SoulPlank);

        if (item == null)
        {
            return false;
        }
        else
        {
            if(item.amount < amount)
            {
                return false;
            }
            
            return true;
        }
        

    }

    public int GetSoulPlankAmount()
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.SoulPlank);
        
        if (item == null)
        {
            return 0;
        }
        else
        {
            return item.amount;
        }
        

    }
    
    /// <summary>
    /// Same test as HasWoodAmount for soul dust.
    /// </summary>
    public bool HasSoulDustAmount( int amount)
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.SoulDust);

        if (item == null)
        {
            return false;
        }
        else
        {
            if(item.amount < amount)
            {
                return false;
            }
            
            return true;
        }
        

    }
    
    public int GetSoulDustAmount()
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.SoulDust);

        if (item == null)
        {
            return 0;
        }
        else
        {
            return item.amount;
        }
        

    }
    
    /// <summary>
    /// Same test as HasWoodAmount for soul scrap.
    /// </summary>
    public bool HasSoulScrapAmount( int amount)
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.SoulScrap);

        if (item == null)
        {
            return false;
        }
        else
        {
            if(item.amount < amount)
            {
                return false;
            }
            
            return true;
        }
        

    }
    
    public int GetSoulScrapAmount()
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.SoulScrap);

        if (item == null)
        {
            return 0;
        }
        else
        {
            return item.amount;
        }
        

    }

    /// <summary>
    /// Reads a Currency entry from itemList, not the global total from GameController, so it
    /// returns 0 when no currency entry is held as an item.
    /// </summary>
    public int GetCurrencyAmount()
    {
        InventoryItem item = itemList.Find(x => x.itemType == InventoryItem.ItemType.Currency);

        if (item == null)
        {
            return 0;
        }
        else
        {
            return item.amount;
        }
    }
    
    /// <summary>
    /// Plain count test with no weather rule. Unlike HasWater, it does not double the need under
    /// DryWinds.
    /// </summary>
    public bool HasWaterAmount( int amount)
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == InventoryItem.ResourceType.Water);

        if (item == null)
        {
            return false;
        }
        else
        {

            if(item.amount < amount)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

    }
    
    /// <summary>
    /// True when the common bait stack holds at least amount units; a missing stack returns false.
    /// </summary>
    public bool HasCommonBaitAmount( int amount)
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Bait && x.resourceType == InventoryItem.ResourceType.CommonBait);

        if (item == null)
        {
            return false;
        }
        else
        {

            if(item.amount < amount)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

    }
    
    public bool HasUncommonBaitAmount( int amount)
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Bait && x.resourceType == InventoryItem.ResourceType.UncommonBait);

        if (item == null)
        {
            return false;
        }
        else
        {

            if(item.amount < amount)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

    }
    
    public bool HasRareBaitAmount( int amount)
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Bait && x.resourceType == InventoryItem.ResourceType.RareBait);

        if (item == null)
        {
            return false;
        }
        else
        {

            if(item.amount < amount)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

    }
    
   /// <summary>
   /// Returns the single ticket stack's amount, or 0. Tickets match on type alone, so there is at
   /// most one stack to read.
   /// </summary>
   public int GetCarnivalTicketsAmount()
    {
        InventoryItem item = itemList.Find(x => x.itemType == InventoryItem.ItemType.CarnivalTicket);

        if (item == null)
        {
            return 0;
        }
        else
        {
            return item.amount;
        }
    }
    
    /// <summary>
    /// A stackable item counts as its amount, and a non-stackable one counts as one unit.
    /// </summary>
    private int GetItemQuantity(InventoryItem item)
    {
       
        if(item.IsStackable())
        {
            return item.amount;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Finds a held entry that matches on itemType and also on itemID for vegetables and seeds, or
    /// on resourceType for resources and bait. Other types never satisfy the predicate, so they
    /// return 0. Example: asking about a LootBox returns 0 even when one is held. A match returns
    /// its amount when stackable, otherwise 1.
    /// </summary>
    public int HowMuchAmountHasOfThisItem(InventoryItem item)
    {

        InventoryItem mayIe = itemList.Find(x=> x.itemType == item.itemType && (((x.itemType == InventoryItem.ItemType.Vegetable || x.itemType == InventoryItem.ItemType.Seed) && 
            x.vegetable.itemID == item.vegetable.itemID) || ((x.itemType == InventoryItem.ItemType.Resource || x.itemType == InventoryItem.ItemType.Bait)
                                                                                                               && x.resourceType == item.resourceType)));

        if (mayIe == null)
        {
            return 0;
        }
        
        if(mayIe.IsStackable())
        {
            return mayIe.amount;
        }
        return 1;
    }
    
    /// <summary>
    /// Builds a save snapshot from the current cap and one slot per list entry, in list order. Each
    /// slot is made by the item's own GetInventorySlotSerializable.
    /// </summary>
    public InventorySerializable GetInventorySerializable()
    {
        InventorySerializable inventorySerializable = new InventorySerializable();

        inventorySerializable.maxNumberOfItems = maxItems;
        inventorySerializable.slots = new List<InventorySlotSerializable>();

        foreach(InventoryItem item in itemList)
        {

            InventorySlotSerializable inventorySlot = item.GetInventorySlotSerializable();


            inventorySerializable.slots.Add(inventorySlot);

        }

        

        return inventorySerializable;
    }

    /// <summary>
    /// Rebuilds stacks from saved slots by calling AddItem with deserializing set, so no Collect
    /// mission actions are reported. Items are appended to the current list rather than replacing
    /// it, and the saved maxNumberOfItems is not applied here, so the current maxItems limits what
    /// fits. A vegetable whose ID is new to the unlock list still triggers the Veggiepedia unlock
    /// path.
    /// </summary>
    public void DeserializeInventory(InventorySerializable inventorySerializable)
    {
        foreach (InventorySlotSerializable inventorySlot in inventorySerializable.slots)
        {

            VegetableDatabaseEntry vegetable = null;

            // An idVegetable of -1 marks a slot without a vegetable, so no database lookup is done
            // for it.
            if (inventorySlot.idVegetable != -1)
            {
                vegetable = GameController.databasesController.GetVegetableById(inventorySlot.idVegetable);

            }

            // A found vegetable yields a seed or vegetable item. Otherwise the slot is rebuilt
            // from its resource type, which is also what happens when the lookup returns null.
            if (vegetable != null)
            {
                AddItem(new InventoryItem
                {
                    itemType = (InventoryItem.ItemType)inventorySlot.itemType,
                    vegetable = vegetable,
                    amount = inventorySlot.amount
                },true);
            }
            else
            {
                AddItem(new InventoryItem
                {
                    itemType = (InventoryItem.ItemType)inventorySlot.itemType,
                    resourceType = (InventoryItem.ResourceType)inventorySlot.resourceType,
                    amount = inventorySlot.amount
                },true);

            }
            
            // Raised once per loaded slot, in addition to the event AddItem raises.
            OnItemListChanged?.Invoke(this, EventArgs.Empty);

        }

        
    }

    /// <summary>
    /// True only when every cost passes HasEnoughResource. It stops at the first cost that fails,
    /// and an empty list returns true.
    /// </summary>
    public bool HasEnoughResources(List<ResourceCost> worldConstructionResourcesCost)
    {
        foreach(ResourceCost resource in worldConstructionResourcesCost)
        {
            if(!HasEnoughResource(resource))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Looks only at Resource stacks, so a cost whose type is held as Bait does not count. A
    /// missing stack is false; otherwise the stack must hold at least the cost amount.
    /// </summary>
    public bool HasEnoughResource(ResourceCost resource)
    {
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == resource.resource.resourceType);

        if (item == null)
        {
            return false;
        }
        else
        {
            if (item.amount < resource.amount)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Removes each cost's amount through RemoveItem without checking amounts, so
    /// HasEnoughResources should pass first. No mission actions are reported here.
    /// </summary>
    public void UseResources(List<ResourceCost> worldConstructionResourcesCost)
    {
        foreach (ResourceCost resource in worldConstructionResourcesCost)
        {

            RemoveItem(new InventoryItem
            {
                itemType = InventoryItem.ItemType.Resource,
                resourceType = resource.resource.resourceType,
                amount = resource.amount
            });

        }
    }
    
    /// <summary>
    /// Amount of the Resource stack named by the cost, or 0 when none is held.
    /// </summary>
    public int GetResourceAmount(ResourceCost resource)
    {
        
        InventoryItem item = itemList.Find(x=> x.itemType == InventoryItem.ItemType.Resource && x.resourceType == resource.resource.resourceType);

        if (item != null)
        {
            return item.amount;
        }
        else
        {
            return 0;
        }
        
        
    }
    /// <summary>
    /// True when the single ticket stack holds at least amount tickets; with no stack, false.
    /// </summary>
    public bool HasEnoughCarnivalTickets(int amount)
    {
        InventoryItem item = itemList.Find(x => x.itemType == InventoryItem.ItemType.CarnivalTicket);

        if (item == null)
        {
            return false;
        }
        else
        {
            if (item.amount < amount)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
    
    /// <summary>
    /// Despite the name, it removes amount tickets, with 1 as the default. RemoveItem matches
    /// tickets on type alone, so the resourceType set here does not affect the match.
    /// </summary>
    public void UseOneUnitCarnivalTicket(int amount = 1)
    {

        RemoveItem(new InventoryItem {itemType = InventoryItem.ItemType.CarnivalTicket, resourceType = InventoryItem.ResourceType.CarnivalTicket
            ,amount = amount});
    }
    
    /// <summary>
    /// Amount of the common bait stack, or 0 when none is held.
    /// </summary>
    public int GetCommonBaitAmount()
    {
        InventoryItem item = itemList.Find(x => x.itemType == InventoryItem.ItemType.Bait && x.resourceType == InventoryItem.ResourceType.CommonBait);

        if (item != null)
        {
            return item.amount;
        }
        else
        {
            return 0;
        }
        
        
    }
    
    /// <summary>
    /// Removes amount of the cost's resource instead of the cost's own amount, with no check and no
    /// mission report.
    /// </summary>
    public void UseResourceAmount(ResourceCost resource, int amount)
    {
        RemoveItem(new InventoryItem
        {
            itemType = InventoryItem.ItemType.Resource,
            resourceType = resource.resource.resourceType,
            amount = amount
        });
    }
    /// <summary>
    /// Same removal as the ResourceCost overload, taking the resource type from a database entry.
    /// </summary>
    public void UseResourceAmount(ResourceDatabaseEntry resource, int amount)
    {
        RemoveItem(new InventoryItem
        {
            itemType = InventoryItem.ItemType.Resource,
            resourceType = resource.resourceType,
            amount = amount
        });
    }
    /// <summary>
    /// Removes amount from the Bait stack of this entry's resourceType through RemoveItem.
    /// </summary>
    public void UseBaitAmount(ResourceDatabaseEntry resource, int amount)
    {
        RemoveItem(new InventoryItem
        {
            itemType = InventoryItem.ItemType.Bait,
            resourceType = resource.resourceType,
            amount = amount
        });
    }

    /// <summary>
    /// Slot limit compared with itemList.Count when a new entry is added. It starts at 25 and is
    /// recomputed by UpdateMaxItems from the inventory boon. It is public, so Unity also serializes
    /// it.
    /// </summary>
    public int maxItems = 25;
}
