/*
 * Runs a pickup object lying in the world. On enable it disables its BoxCollider and re-enables it
 * after a delay, moves its parent under the current biome, and optionally builds its
 * InventoryItem. LootScoop assigns player and calls MoveTowardsPlayer, and Update then flies the
 * pickup to that player. Touching a PlayerController calls PickUp, which credits currency or dark
 * crystals directly or adds the item to the inventory, then notifies the HUD, releases the poof
 * effect and destroys the parent.
 */
using System.Collections;
using UnityEngine;
using Player;
using Database.Scripts;

public class ItemWorld : MonoBehaviour
{
    public VegetableDatabaseEntry       vegetableDatabaseEntry;
    public InventoryItem.ResourceType   resourceType;
    public InventoryItem.ItemType       itemType;
    public GameObject                   PoofFX;
    private GameObject                  PoofInstance;
    
    /// <summary>
    /// Null until SetItemWithDelay or PickUp assigns it. Update passes it to ThereIsSpaceForItem.
    /// </summary>
    private InventoryItem               item;
    private bool                        _moveTowardsPlayer;
    public PlayerController             player;
    public bool                         placedOnWorldOnStart;
    
    private void OnEnable()
    {
        // The collider starts disabled so pickup triggers cannot fire right after enabling. Water
        // resources wait 1.5 s, everything else 1 s.
        GetComponent<BoxCollider>().enabled     = false;
        
        if (itemType == InventoryItem.ItemType.Resource && resourceType == InventoryItem.ResourceType.Water)
        {
            Invoke("ActivateBoxCollider", 1.5f);
        }
        else
        {
            Invoke("ActivateBoxCollider", 1f);    
        }
        
        _moveTowardsPlayer = false;
        
        if (placedOnWorldOnStart)
        {
            SetItem();
        }

        // Reparents the parent, not this object, so a parent is required. PickUp also destroys
        // that parent.
        transform.parent.SetParent(GameController.currentBiomePrefab.gameObject.transform);
    }

    private void ActivateBoxCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
    
    public void PickUp(PlayerController playerController)
    {
        switch (itemType)
        {
            case InventoryItem.ItemType.Seed:
                item = GameController.GetSeedInventoryItem(vegetableDatabaseEntry, 1);
                break;
            
            case InventoryItem.ItemType.Vegetable:
                item = GameController.GetVegetableInventoryItem(vegetableDatabaseEntry, 1);
                break;
            
            case InventoryItem.ItemType.Resource:
                // A stored amount above 1 is carried over. After SetItem(5), the pickup yields a
                // resource item of 5; otherwise it yields 1.
                int _resourceAmount = 1;
                
                if (item != null && item.amount > 1)
                {
                    _resourceAmount = item.amount;
                }
                
                item = GameController.GetResourceInventoryItem(resourceType, _resourceAmount);
                break;
            
            case InventoryItem.ItemType.Bait:
                item = GameController.GetBaitInventoryItem(resourceType, 1);
                break;
            
            case InventoryItem.ItemType.LootBox:
                item = GameController.GetBoxInventoryItem(resourceType, 1);
                break;
            
            case InventoryItem.ItemType.CarnivalInvitation:
                item = GameController.GetCarnivalInvitationItem(1);
                break;
            
            case InventoryItem.ItemType.CarnivalBox:
                item = GameController.GetCarnivalBoxInventoryItem(resourceType);
                break;
            
            case InventoryItem.ItemType.CarnivalTicket:
                item = GameController.GetCarnivalTicketItem(1);
                break;
            
            // Types without a case here, such as Currency, DarkCrystal and CarnivalBossBox, keep
            // the item built by SetItemWithDelay. That item must exist before the itemType check
            // below runs.
            default:
                break;
        }
        
        // Currency and dark crystals skip the inventory and always add exactly 1, whatever the
        // amount is.
        if (item.itemType == InventoryItem.ItemType.Currency)
        {
            GameController.AddCurrency(1);
            
            if (playerController.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.AddItemNotification(item);
            }
            else
            {
                GameController.HUD_Controller_Player.AddItemNotification(item);
            }
            
            if (PoofFX)
            {
                PoofFX.SetActive(true);
                // The poof effect is detached so that it survives the destruction of the parent.
                PoofFX.transform.SetParent(null);
            }

            Destroy(gameObject.transform.parent.gameObject);
        }
        else if (item.itemType == InventoryItem.ItemType.DarkCrystal)
        {
            GameController.AddDarkCrystals(1);
            
            if (playerController.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.AddItemNotification(item);
            }
            else
            {
                GameController.HUD_Controller_Player.AddItemNotification(item);
            }
            
            if (PoofFX)
            {
                PoofFX.SetActive(true);
                PoofFX.transform.SetParent(null);
            }

            Destroy(gameObject.transform.parent.gameObject);
        }
        else
        {
            // When AddItem fails, nothing is destroyed, so the pickup stays in the world and can
            // trigger again.
            if (playerController.inventory.AddItem(item, false))
            {
                if (playerController.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.AddItemNotification(item);
                }
                else
                {
                    GameController.HUD_Controller_Player.AddItemNotification(item);
                }
            
                if (PoofFX)
                {
                    PoofFX.SetActive(true);
                    PoofFX.transform.SetParent(null);
                }

                Destroy(gameObject.transform.parent.gameObject);
            }   
        }
    }
    
    private void OnTriggerEnter(Collider collision)
    {
        var target = collision.GetComponent<PlayerController>();
        
        if (target != null)
        {
            PickUp(target);
        }
    }

    public void SetItem(int amount = 1)
    {
        StartCoroutine(SetItemWithDelay(amount));
    }

    /// <summary>
    /// The item is built 0.1 s after SetItem from the serialized fields and the given amount.
    /// </summary>
    private IEnumerator SetItemWithDelay(int amount = 1)
    {
        yield return new WaitForSeconds(0.1f);
        
        item = new InventoryItem
        {
            itemType        = itemType,
            resourceType    = resourceType,
            vegetable       = vegetableDatabaseEntry,
            amount          = amount
        };
	    
        if (vegetableDatabaseEntry != null && item.itemType == InventoryItem.ItemType.Vegetable)
        {
            GetComponent<SpriteRenderer>().sprite = vegetableDatabaseEntry.vegetableImage;
        }
    }

    public void MoveTowardsPlayer()
    {
        _moveTowardsPlayer = true;
    }

    public bool IsMovingTowardsPlayer()
    {
        return _moveTowardsPlayer;
    }
    
    void Update()
    {
        if (_moveTowardsPlayer)
        {
            // Stops homing as soon as the inventory has no room. player must be assigned before
            // MoveTowardsPlayer is called.
            if (!player.inventory.ThereIsSpaceForItem(item))
            {
                _moveTowardsPlayer = false;
                return;
            }
            // Moves at 55 units per second, scaled by the frame time.
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, 55f * Time.deltaTime);
        }
    }
}
