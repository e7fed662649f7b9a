using System.Linq;
using MyBox;
using Player;
using UnityEngine;

/// <summary>
/// Counts enemy kills and, once a day, converts them into SoulDust and SoulScrap.
/// </summary>
public class SoulCollectorConstructible : ConstructibleWorldInstance
{
    private void Start()
    {
        ui_info.constructibleWorldInstance = this;

        // Allows this instance to have a more updated notification regarding daytime
        GameController.OnDaytimeChanged += ChangedDay;
        // Kills are counted whether or not the collector is built yet.
        GameController.OnEnemyDied += EnemyDied;
    }
    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangedDay;
        GameController.OnEnemyDied -= EnemyDied;
    }

    private void ChangedDay(int time)
    {
        // Outside day both icons are hidden, so they only show at the start of a day.
        if (time != 0)
        {
            // Only show ui_info at 0 time (day) to decrease excessive numbers of separate ui_info
            ui_needMaterial.SetActive(false);
            ui_ready.SetActive(false);
            return;
        }

        // if the construction is unlocked
        if (unlocked)
        {
            // The ready icon and interact sprite show only when there is something to collect, yet
            // the daily interaction is allowed either way.
            if (GetSoulsCollectorNumberOfKills() > 0)
            {
                // activate the ready UI icon
                ui_ready.SetActive(true);

                // The sprite renderer may already be gone by the time this event fires, so it is
                // checked before use.
                if (spriteRenderer != null)
                {
                    spriteRenderer.sprite = worldConstruction.constructionCanInteract;
                }
            }

            // allow this instance object to be interacted with
            canInteractOnThisDay = true;
        }
        else
        {
            PopulatePopupNeedMaterials();
            
            // activate the warning icon UI
            ui_needMaterial.SetActive(true);
        }
    }

    private void EnemyDied()
    {
        // Counts every enemy killed
        numberOfKills++;
    }
    public override void Interact(PlayerController playerDidAction)
    {
        if(GameStateManager.Instance.CurrentGameState == GameState.Pause)
            return;
        
        if(GameController.currentTime == (int)TimePeriod.Night)
            return;
        
        player = playerDidAction;

        // If the construction is unlocked
        if (unlocked)
        {
            if (canInteractOnThisDay)
            {

                // Kills are read through GetSoulsCollectorNumberOfKills rather than straight from
                // numberOfKills.
                int amount = GetSoulsCollectorNumberOfKills();
                if (amount >= 10)
                {
                    
                    // The remainder becomes dust and the tens become scrap; 27 kills give 7
                    // SoulDust and 2 SoulScrap.
                    int soulDustAmount = amount % 10;
                

                    InventoryItem newInventoryItemSoulDust = new InventoryItem
                    {
                        amount = soulDustAmount,
                        itemType = InventoryItem.ItemType.Resource,
                        resourceType = InventoryItem.ResourceType.SoulDust
                    };
                

                    //if the item can be added to the player's inventory, add it
                    if (player.inventory.AddItem(newInventoryItemSoulDust, false))
                    {
                        if (playerDidAction.isCoopPlayer)
                        {
                            GameController.HUD_Controller_Coop.AddItemNotification(newInventoryItemSoulDust);
                        }
                        else
                        {
                            GameController.HUD_Controller_Player.AddItemNotification(newInventoryItemSoulDust);
                        }
                    }
                    else
                    {
                        //If the amount of the item can't be added to the player's inventory, generate it in the world
                        InstantiateInventoryItem(newInventoryItemSoulDust);
                    }
                    // A multiple of ten, such as 30, gives 0 SoulDust here and 3 SoulScrap.
                    int soulScrapAmount = amount / 10;
                    InventoryItem newInventoryItemSoulScrap = new InventoryItem
                    {
                        amount = soulScrapAmount,
                        itemType = InventoryItem.ItemType.Resource,
                        resourceType = InventoryItem.ResourceType.SoulScrap
                    };

                    //try to add the second item in the player inventory
                    if (player.inventory.AddItem(newInventoryItemSoulScrap, false))
                    {
                        if (playerDidAction.isCoopPlayer)
                        {
                            GameController.HUD_Controller_Coop.AddItemNotification(newInventoryItemSoulScrap);
                        }
                        else
                        {
                            GameController.HUD_Controller_Player.AddItemNotification(newInventoryItemSoulScrap);
                        }
                    }
                    else
                    {
                        //If the second item can't be added to the player's inventory, generate it in the world
                        InstantiateInventoryItem(newInventoryItemSoulScrap);
                    }
                
                    // Closes the collector until the next day, when ChangedDay opens it again.
                    canInteractOnThisDay = false;

                    spriteRenderer.sprite = worldConstruction.constructionDefault;

                    // Reset number of kills since construction interactions successfully completed
                    numberOfKills = 0;
                   
                    // Toggling ui_info off and on makes it refresh its display.
                    ui_info.gameObject.SetActive(false);
                    ui_info.gameObject.SetActive(true);
                    ui_ready.SetActive(false);
                }
                else
                {
                    // With fewer than 10 kills every kill becomes one SoulDust, so 0 kills gives an
                    // item with amount 0.
                    InventoryItem newInventoryItemSoulDust = new InventoryItem
                    {
                        amount = amount,
                        itemType = InventoryItem.ItemType.Resource,
                        resourceType = InventoryItem.ResourceType.SoulDust
                    };

                    //if the item can be added to the player's inventory, add it
                    if (player.inventory.AddItem(newInventoryItemSoulDust, false))
                    {
                        if (playerDidAction.isCoopPlayer)
                        {
                            GameController.HUD_Controller_Coop.AddItemNotification(newInventoryItemSoulDust);
                        }
                        else
                        {
                            GameController.HUD_Controller_Player.AddItemNotification(newInventoryItemSoulDust);
                        }                        
                    }
                    else
                    {
                        //If the amount of the item can't be added to the player's inventory, generate it in the world
                        InstantiateInventoryItem(newInventoryItemSoulDust);
                    }
                
                    canInteractOnThisDay = false;

                    spriteRenderer.sprite = worldConstruction.constructionDefault;

                    // Reset number of kills since construction interactions successfully completed
                    numberOfKills = 0;
                   
                    ui_info.gameObject.SetActive(false);
                    ui_info.gameObject.SetActive(true);
                    ui_ready.SetActive(false);
                }
            }
            else
            {
                // Already collected today: only a message is shown.
                if (playerDidAction.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.EnableNoMoreDropsText();
                }
                else
                {
                    GameController.HUD_Controller_Player.EnableNoMoreDropsText();
                }
            }
        } else
        {
            InteractNotUnlocked(playerDidAction);
            // InteractNotUnlocked may have finished the build during this call.
            if (unlocked)
            {
                spriteRenderer.sprite = worldConstruction.constructionDefault;
            }
        }   

        // It will not be removed from the game if it is unlocked
        EndInteract();
    }

    /// <summary>
    /// Drops the item near the player when the inventory is full. The spawned world item carries
    /// the whole inventoryItem.amount.
    /// </summary>
    public void InstantiateInventoryItem(InventoryItem inventoryItem)
    {
        var resourceDatabaseEntry = GameController.databasesController.resourcesDatabase.resources.FirstOrDefault(
            x => x.resourceType == inventoryItem.resourceType);
        // A resource type with no database entry drops nothing.
        if (resourceDatabaseEntry != null)
        {
            var resource = Instantiate(resourceDatabaseEntry.resourcePrefab);
            // Assumes the prefab's first child carries the ItemWorld.
            resource.transform.GetChild(0).GetComponent<ItemWorld>().SetItem(inventoryItem.amount);

            var transformPosition = player.transform.position;
            // Spawns 3 units above the player so the item falls into view.
            resource.transform.position = new Vector3(transformPosition.x, transformPosition.y + 3, transformPosition.z);
            RandomizeSpawnPos(resource);
        }
    }
    private void RandomizeSpawnPos(GameObject obj)
    {
        // Scatters the drop within ±5 on x and z around its spawn point.
        var posX = UnityEngine.Random.Range(obj.transform.localPosition.x - 5f, obj.transform.localPosition.x + 5f);
        var posZ = UnityEngine.Random.Range(obj.transform.localPosition.z - 5f, obj.transform.localPosition.z + 5f);
        obj.transform.localPosition = new Vector3(posX, obj.transform.localPosition.y + 1, posZ);
                
        float horizontalForce = UnityEngine.Random.Range(-200f, 200f);

        var rb = obj.GetComponent<Rigidbody>();
        // Forces use this collector's axes, not the dropped object's.
        rb.AddForce(transform.up * 1600f);
        rb.AddForce(-transform.right * horizontalForce);
    }

    /// <summary>
    /// Rebuilds the visuals from save; the ready icon needs both kills waiting and the interaction
    /// still open.
    /// </summary>
    public override void CompleteDeserialization()
    {
        if (constructibleController.stage == ConstructibleStage.UnderConstruction)
        {
            spriteRenderer.sprite = worldConstruction.underConstruction;
            PopulatePopupNeedMaterials();

            // Shows that it already has been unlocked
            ui_needMaterial.SetActive(true);
        }
        else if (constructibleController.stage == ConstructibleStage.Built)
        {
            spriteRenderer.sprite = canInteractOnThisDay ? worldConstruction.constructionCanInteract : worldConstruction.constructionDefault;
            
            if (GetSoulsCollectorNumberOfKills() > 0 && canInteractOnThisDay)
            {
                ui_ready.SetActive(true);
            }
            else
            {
                // Kills are cleared on load unless a collection is still pending.
                numberOfKills = 0;
            }
            
        } 
    }
}
