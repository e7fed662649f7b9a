using System.Linq;
using MyBox;
using Player;
using UnityEngine;

/// <summary>
/// Well that gives water once per day after it is built.
/// </summary>
public class WaterWellConstructible : ConstructibleWorldInstance
{
    [Separator("--- Water Well ---")]
    public Animator waterWellAnimator;
    
    private void Start()
    {
        ui_info.constructibleWorldInstance = this;

        // Allows this instance to have a more updated notification regarding daytime
        GameController.OnDaytimeChanged += ChangedDay;
    }
    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangedDay;
    }

    private void ChangedDay(int time)
    {
        // Only show ui_info at 0 time (day) to decrease excessive numbers of separate ui_info
        if (time != 0)
        {
            ui_needMaterial.SetActive(false);
            ui_ready.SetActive(false);
            // Outside day the icons are hidden and nothing else changes.
            return;
        }
        
        // World instance game object can be destroyed after the first night (box defeats enemies on water tile !), prevent null reference exception
        if(spriteRenderer == null)
            return;

        // if the construction is unlocked
        if (unlocked)
        {
            // allow this instance object to be interacted with
            canInteractOnThisDay = true;
            
            // activate the ready UI icon
            ui_ready.SetActive(true);

            // update the sprite renderer
            spriteRenderer.sprite = worldConstruction.constructionCanInteract;
        }
        else
        {
            PopulatePopupNeedMaterials();

            // activate the warning icon UI
            ui_needMaterial.SetActive(true);
        }
    }

    public override void Interact(PlayerController playerDidAction)
    {
        if (GameStateManager.Instance.CurrentGameState == GameState.Pause)
            return;
        
        if(GameController.currentTime == (int)TimePeriod.Night)
            return;
        
        player = playerDidAction;

        // If the construction is unlocked
        if (unlocked)
        {
            if (canInteractOnThisDay)
            {
                InventoryItem newInventoryItem = new InventoryItem
                {
                    amount = 3 + (int) GameController.increaseAmountWaterFromWellModifier,
                    itemType = InventoryItem.ItemType.Resource,
                    resourceType = InventoryItem.ResourceType.Water
                };


                //if the item can be added to the player's inventory, add it
                if (player.inventory.AddItem(newInventoryItem, false))
                {
                    if (playerDidAction.isCoopPlayer)
                    {
                        GameController.HUD_Controller_Coop.AddItemNotification(newInventoryItem);
                    }
                    else
                    {
                        GameController.HUD_Controller_Player.AddItemNotification(newInventoryItem);
                    }
                
                    canInteractOnThisDay = false;

                    spriteRenderer.sprite = worldConstruction.constructionDefault;
                    ui_ready.SetActive(false);
                    ui_info.gameObject.SetActive(false);
                    // Toggling ui_info off and on makes it refresh its display.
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
            
            // Tutorial 12 is requested on every interaction with a built well.
            GameController.StartTutorialIfNeeded(12);
        } else
        {
            InteractNotUnlocked(playerDidAction);
            if (unlocked)
            {
                spriteRenderer.sprite = worldConstruction.constructionDefault;
                // Marks that a well has been built, for use elsewhere in the game.
                GameController.gameControllerBehaviour.hasAlreadyBuildWell = true;
            }
        }   

        // It will not be removed from the game if it is unlocked
        EndInteract();
    }
    
    /// <summary>
    /// On load a built well sets the flag and unlocks the Steam achievement again each time the
    /// save is read.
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
            if (canInteractOnThisDay)
            {
                ui_ready.SetActive(true);
            }
            GameController.gameControllerBehaviour.hasAlreadyBuildWell = true;
            SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.UNLOCK_WELL);
        }
    }
}
