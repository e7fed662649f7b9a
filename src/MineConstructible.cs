/*
 * A buildable mine that gives stone once per day after it is unlocked. At day time 0, ChangedDay
 * re-arms the daily collection and shows the ready marker, or shows the missing materials if the
 * mine is locked. Other times hide both popups. Interact unlocks the mine, collects stone, or
 * reports that nothing is left. CompleteDeserialization restores the sprite, extras and ready
 * marker after a load.
 */
using UnityEngine;
using Player;

public class MineConstructible : ConstructibleWorldInstance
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
            ui_needMaterial.SetActive(false);
            ui_ready.SetActive(false);
            return;
        }
        
        Debug.Log(unlocked);
        if(unlocked)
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
    
    public override void Interact(PlayerController playerDidAction)
    {
        // No effect while paused or at night.
        if (GameStateManager.Instance.CurrentGameState == GameState.Pause) return;
        if (GameController.currentTime == (int)TimePeriod.Night) return;
        
        player = playerDidAction;
        if (unlocked)
        {
            if (canInteractOnThisDay)
            {
                // Random.Range with ints excludes the maximum, so with a modifier of 0 the roll is
                // 20 to 30 stone. The permanent building-resource boon is added afterward.
                var quantityToGain = Random.Range(GetMinYield(), GetMaxYield());
                quantityToGain += (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_BuildingResourceDropped);
                var itemToReceive = new InventoryItem
                {
                    amount = quantityToGain,
                    itemType = InventoryItem.ItemType.Resource,
                    resourceType = InventoryItem.ResourceType.Stone,
                };
                
                // The day's collection is used up only if the inventory accepts the stone.
                // Otherwise the mine stays ready.
                if (player.inventory.AddItem(itemToReceive))
                {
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
                // Sends the no-more-drops message to the HUD of the player who acted.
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
            // Runs only when this interaction finished the unlock. It switches visuals and grants
            // the mine achievement.
            if (unlocked)
            {
                spriteRenderer.sprite = worldConstruction.constructionDefault;
                ActivateExtraOBJ.SetActive(true);
                ActivateParticlesOBJ.SetActive(true);
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.MINE);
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
            // The ready marker reappears only if today's collection had not been taken before
            // saving.
            if (canInteractOnThisDay)
            {
                ui_ready.SetActive(true);
            }
        }
    }
    
    private int GetMinYield()
    {
        // Truncates the modifier toward zero, so 1.9 adds 1.
        return 20 + (int)GameController.increaseMaterialsYieldFromConstructionsModifier;
    }
    
    private int GetMaxYield()
    {
        return 31 + (int)GameController.increaseMaterialsYieldFromConstructionsModifier;
    }
}
