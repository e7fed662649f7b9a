/*
 * Runs a well that players first build by paying wood and stone, possibly over several visits,
 * with partial deposits kept in storage. Once built, it gives water once per day. A day-change
 * event from GameController refills it. The sprite shows rocks, an empty well or a full one, and
 * the info panel follows whichever player is nearby. Both Deserialize overloads pick the sprite
 * the same way, and GetConstructionSerialized writes back the flags and stored materials.
 */
using MyBox;
using Player;
using UnityEngine;

public class WaterWell : WorldConstruction
{
    [Separator("--- Water Well ---")]
    public Animator waterWellAnimator;

    public bool unlocked;
    public UI_ResourcesInformation ui_info;

    public PlayerController player;

    public bool canInteractOnThisDay;

    [Separator("Images")] 
    public Sprite rocks;
    public Sprite withoutWater;
    public Sprite withWater;

    /// <summary>
    /// Start overwrites these from worldConstruction; HUNGER_COST is spent through
    /// ConsumeThirstOnAction when the well is built.
    /// </summary>
    public int WOOD_COST = 0;
    public int STONE_COST = 0;
    public int HUNGER_COST =0;

    private void Start()
    {
        ui_info.waterWell = this;
        // Subscribed here and removed in OnDestroy, so a destroyed well stops receiving day
        // changes.
        GameController.OnDaytimeChanged += ChangedDay;
        WOOD_COST = worldConstruction.woodCost;
        STONE_COST = worldConstruction.stoneCost;
        HUNGER_COST = worldConstruction.hungerCost;
    }

    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangedDay;
    }

    /// <summary>
    /// Refills only on a time value of 0 and only for a built well with its sprites assigned; a
    /// locked well is never marked usable.
    /// </summary>
    private void ChangedDay(int time)
    {
        if (time != 0) return;
        if (spriteRenderer == null) return;
        if (withWater == null) return;
        if (!unlocked) return;

        canInteractOnThisDay = true;
        spriteRenderer.sprite = withWater;
    }

    /// <summary>
    /// Holding interact only starts the panel's hold animation; InteractAction does the work and
    /// ends with EndInteract, which cancels it.
    /// </summary>
    public override void StartInteract(PlayerController playerController)
    {
        ui_info.StartHoldAnimation();

    }
    public override void EndInteract()
    {
        ui_info.CancelHoldAnimation();

    }
    public void InteractAction(PlayerController playerDidAction)
    {
        base.Interact(playerDidAction);
        if (GameStateManager.Instance.CurrentGameState == GameState.Pause)
        {
            return;
        }
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }

        player = playerDidAction;
        
        if (unlocked)
        {
            if (canInteractOnThisDay)
            {
                // AddItemToInventory
                InventoryItem itemToAdd = new InventoryItem
                {
                    amount = 4 + (int)GameController.increaseAmountWaterFromWellModifier,
                    itemType = InventoryItem.ItemType.Resource,
                    resourceType = InventoryItem.ResourceType.Water
                };
                // The yield is 4 plus the modifier cast to int, so a modifier of 2 gives 6.
                // Nothing changes unless the inventory accepts the item, so a refused item leaves
                // today's water available.
                if (player.inventory.AddItem(itemToAdd))
                {
                    if (playerDidAction.isCoopPlayer)
                    {
                        GameController.HUD_Controller_Coop.AddItemNotification(itemToAdd);
                    }
                    else
                    {
                        GameController.HUD_Controller_Player.AddItemNotification(itemToAdd);
                    }
                    canInteractOnThisDay = false;
                    spriteRenderer.sprite = withoutWater;
                    ui_info.gameObject.SetActive(false);
                    ui_info.gameObject.SetActive(true);

                    GameController.PlayerDidAnAction(MissionActionType.CollectWaterFromWell, playerDidAction);
                }
            }
            else
            {
                
                if (playerDidAction.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.EnableNoMoreDropsText();
                }
                else
                {
                    GameController.HUD_Controller_Player.EnableNoMoreDropsText();
                }
            }
        }
        else
        {
            int woodInPlayer = playerDidAction.inventory.GetWoodAmount();
            int stoneInPlayer = playerDidAction.inventory.GetStoneAmount();
            
            // Stored materials count toward the cost. For example, WOOD_COST 10 with 3 stored
            // needs 7 from the player, and UseWood then takes exactly 7.
            if (woodInPlayer + wood_in_storage >= WOOD_COST && stoneInPlayer + stone_in_storage >= STONE_COST)
            {
                GameController.PlayerDidAnAction(MissionActionType.BuildWell, playerDidAction);
                
                unlocked = true; 
                spriteRenderer.sprite = withoutWater;
                playerDidAction.ConsumeThirstOnAction(HUNGER_COST, transform.position);
                playerDidAction.inventory.UseWood(WOOD_COST - wood_in_storage);
                playerDidAction.inventory.UseStone(STONE_COST - stone_in_storage);
                // A newly built well gives no water until the next refill.
                canInteractOnThisDay = false;
                ui_info.gameObject.SetActive(false);
                ui_info.gameObject.SetActive(true);
                wood_in_storage = 0;
                stone_in_storage = 0;
                
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.UNLOCK_WELL);
            }
            else
            {
                // The player hands over what they carry, capped at what is still owed. With
                // WOOD_COST 10, 3 stored and 9 carried, 7 is taken: storage reaches 10 and the
                // player keeps 2.
                if (wood_in_storage < WOOD_COST)
                {
                    if (wood_in_storage + woodInPlayer > WOOD_COST)
                        woodInPlayer = WOOD_COST - wood_in_storage;
                    wood_in_storage += woodInPlayer;
                    playerDidAction.inventory.UseWood(woodInPlayer);
                }

                if (stone_in_storage < STONE_COST)
                {
                    if (stone_in_storage + stoneInPlayer > STONE_COST)
                        stoneInPlayer = STONE_COST - stone_in_storage;
                    stone_in_storage += stoneInPlayer;
                    playerDidAction.inventory.UseStone(stoneInPlayer);
                }
                ui_info.gameObject.SetActive(false);
                ui_info.gameObject.SetActive(true);
            }
        }
        EndInteract();
    }

    public override void TriggerEnter(PlayerController playerThatDoesAction)
    {
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }
        base.TriggerEnter(playerThatDoesAction);
        player = playerThatDoesAction;
        // The nearby player is recorded even when UI is hidden; only showing the panel depends on
        // showUI.
        if (!GameController.showUI) return;
        ui_info.gameObject.SetActive(true);
    }

    public override void TriggerExit(PlayerController playerLeaving)
    {
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }
        base.TriggerExit(player);
        player = null;
        ui_info.gameObject.SetActive(false);
    }

    public void Deserialize(bool _unlocked, bool _canInteractOnThisDay)
    {
        unlocked = _unlocked;
        canInteractOnThisDay = _canInteractOnThisDay;
        // A locked well shows rocks, a built well with water today shows water, and a built well
        // already used today shows the empty well.
        spriteRenderer.sprite = unlocked ? withWater : rocks;
        if (!canInteractOnThisDay && unlocked)
        {
            spriteRenderer.sprite = withoutWater;
        }
    }

    /// <summary>
    /// Uses the same sprite rules as the two-flag overload and also restores stored wood and stone,
    /// so partial build payments survive a save.
    /// </summary>
    public override void Deserialize(WorldConstructionsSerializable construction)
    {
        unlocked = construction.unlocked;
        canInteractOnThisDay = construction.canInteract;

        stone_in_storage = construction.stoneInStorage;
        wood_in_storage = construction.woodInStorage;
        spriteRenderer.sprite = unlocked ? withWater : rocks;
        if (!canInteractOnThisDay && unlocked)
        {
            spriteRenderer.sprite = withoutWater;
        }
    }

    public override WorldConstructionsSerializable GetConstructionSerialized()
    {
        
        return new WorldConstructionsSerializable
        {
            instanceId = instanceId,
            canInteract = canInteractOnThisDay,
            stoneInStorage = stone_in_storage,
            woodInStorage = wood_in_storage,
            unlocked = unlocked
        };
    }
}
