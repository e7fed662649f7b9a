/*
 * A buildable lumbermill that gives wood once per day after it is unlocked. At day time 0,
 * ChangedDay either re-arms the daily collection and shows the ready marker, or shows the missing
 * materials on a locked building. Other times hide both popups. Interact then unlocks the
 * building, collects wood, or reports that nothing is left. CompleteDeserialization restores
 * visuals after a load.
 */
using UnityEngine;
using Player;

public class LumbermillConstructible : ConstructibleWorldInstance
{
    public GameObject ActivateExtraOBJ;
    public GameObject ActivateParticlesOBJ;
    
    private void Start()
    {
        ui_info.constructibleWorldInstance = this;
        GameController.OnDaytimeChanged += ChangedDay;
    }

    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangedDay;
    }
    
    private void ChangedDay(int time)
    {
        if (time != 0)
        {
            ui_ready.SetActive(false);
            ui_needMaterial.SetActive(false);
            return;
        }

        if (unlocked)
        {
            ui_ready.SetActive(true);
            canInteractOnThisDay = true;
        }
        else
        {
            PopulatePopupNeedMaterials();
            ui_needMaterial.SetActive(true);
        }
    }
    

    /// <summary>
    /// Ignored while paused or at night.
    /// </summary>
    public override void Interact(PlayerController playerDidAction)
    {
        if (GameStateManager.Instance.CurrentGameState == GameState.Pause) return;
        if (GameController.currentTime == (int)TimePeriod.Night) return;
        
        player = playerDidAction;
        if (unlocked)
        {
            if (canInteractOnThisDay)
            {
                // Random.Range with ints excludes the maximum, so with a modifier of 0 the roll is
                // 15 to 25. The permanent boon is then added on top.
                var quantityToGain = Random.Range(GetMinYield(), GetMaxYield());
                quantityToGain += (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_BuildingResourceDropped);
                var itemToReceive = new InventoryItem
                {
                    amount = quantityToGain,
                    itemType = InventoryItem.ItemType.Resource,
                    resourceType = InventoryItem.ResourceType.Wood,
                };
                
                // The daily flag is cleared only if the inventory accepts the wood. A refused add
                // leaves the lumbermill ready, so the player can try again.
                if (player.inventory.AddItem(itemToReceive))
                {
                    // The notification goes to the HUD of whichever player interacted.
                    if (playerDidAction.isCoopPlayer)
                    {
                        GameController.HUD_Controller_Coop.AddItemNotification(itemToReceive);
                    }
                    else
                    {
                        GameController.HUD_Controller_Player.AddItemNotification(itemToReceive);
                    }
                    
                    canInteractOnThisDay = false;
                    ui_ready.SetActive(false);
                    ui_info.gameObject.SetActive(false);
                    ui_info.gameObject.SetActive(true);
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
            InteractNotUnlocked(playerDidAction);
            // The extras, particles and achievement follow only if this interaction completed the
            // unlock.
            if (unlocked)
            {
                spriteRenderer.sprite = worldConstruction.constructionDefault;
                ActivateExtraOBJ.SetActive(true);
                ActivateParticlesOBJ.SetActive(true);
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.LUMBERMILL);
            }
        }
        
        EndInteract();
    } 

    public override void CompleteDeserialization()
    {
        if (constructibleController.stage == ConstructibleStage.UnderConstruction)
        {
            
            spriteRenderer.sprite = worldConstruction.underConstruction;
            PopulatePopupNeedMaterials();
            ui_needMaterial.SetActive(true);
            return;
        }
        
        if (constructibleController.stage == ConstructibleStage.Built)
        {
            spriteRenderer.sprite = worldConstruction.constructionDefault;
            ActivateExtraOBJ.SetActive(true);
            ActivateParticlesOBJ.SetActive(true);
            // The ready marker is restored only if the loaded flag still allows a collection
            // today.
            if (canInteractOnThisDay)
            {
                ui_ready.SetActive(true);
            }
        }
    }
    
    private int GetMinYield()
    {
        // The modifier is truncated when cast, so 2.7 adds 2.
        return 15 + (int)GameController.increaseMaterialsYieldFromConstructionsModifier;
    }
    
    private int GetMaxYield()
    {
        return 26 + (int)GameController.increaseMaterialsYieldFromConstructionsModifier;
    }
}
