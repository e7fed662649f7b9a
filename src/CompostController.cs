/*
 * Runs a compost spot where a player trades seeds for experience. TriggerEnter records the player,
 * shows the prompt canvas and acid effect, and hands this controller to the canvas's
 * UI_ResourcesInformation. StartInteract and EndInteract start or cancel that UI's hold animation,
 * passing true for a stack compost. InteractAction then removes one seed or the whole stack of the
 * selected vegetable, grants experience, shows the amount on the acting player's HUD and reports
 * one Compost mission action per seed.
 */
using Player;
using UnityEngine;

public class CompostController : InteractableSlot
{
    /// <summary>
    /// True consumes one seed per action; false consumes the whole stack of the selected vegetable.
    /// </summary>
    public bool isSingleCompost;
    public GameObject interactCanvas;
    public GameObject AcidFX;
    
    public PlayerController player;
    
    public override void TriggerEnter(PlayerController playerThatDoesAction)
    {
        player = playerThatDoesAction;
                    
        interactCanvas.SetActive(true);
        AcidFX.SetActive(true);

        var UIResourcesInformation = interactCanvas.GetComponent<UI_ResourcesInformation>();
        if (UIResourcesInformation)
        {
            UIResourcesInformation.player = playerThatDoesAction;
            UIResourcesInformation.compostController = this;
            UIResourcesInformation.SetValues();
        }

        GameController.StartTutorialIfNeeded(TutorialStepController.TutorialSteps.COMPOST);
    }

    public override void TriggerExit(PlayerController playerLeaving)
    {
        interactCanvas.SetActive(false);
        AcidFX.SetActive(false);
    }

    public void InteractAction(PlayerController playerController)
    {
        if (playerController.PlayerHasSeeds())
        {
            // The selected seed is the listSeeds entry at the seed controller's currentPosition.
            var vegetable = playerController.seedContent_Controller.listSeeds[playerController.seedContent_Controller.currentPosition]
                .vegetable;
            // With increaseXPCompostModifier 5 and xpModifier 1.5, xp is 15 and the boosted value
            // truncates to 22; BossRush makes that 220. Only the HUD shows the boosted figure,
            // while AddExperience receives the base xp.
            var xp = 10 + (int)GameController.increaseXPCompostModifier;
            var xpWithCurrentBoons = xp;
            xpWithCurrentBoons = (int) (xp * GameController.xpModifier);
            
            if(playerController.playerInformation.currentClassType != ClassType.Default)
                xpWithCurrentBoons = (int)(xpWithCurrentBoons * GameController.GetPermanentBoonValue(BuffModifierType.Perm_ClassExperienceGained));
            
            if (GameController.GameMode == GameMode.BossRush)
            {
               xpWithCurrentBoons *= 10; 
            }


            if (isSingleCompost)
            {
                // Text goes to the HUD of whichever of the main or coop player is acting; a player
                // matching neither gets no text but still gains experience.
                if (GameController.player == playerController)
                {
                    GameController.HUD_Controller_Player.EnableCompostingText(1, vegetable, xpWithCurrentBoons);
                }
                else
                {
                    if(GameController.coopPlayer)
                        if (GameController.coopPlayer == playerController)
                        {
                            GameController.HUD_Controller_Coop.EnableCompostingText(1, vegetable, xpWithCurrentBoons);
                        }
                }
                playerController.playerInformation.AddExperience(xp, true, false);
                playerController.inventory.UseSeed(vegetable);
                GameController.PlayerDidAnAction(MissionActionType.Compost, playerController,vegetable);
            }
            else
            {
                // The count is read before UseSeedStack removes the stack, and it scales the HUD
                // figure, the experience and the number of mission actions reported.
                var seedStackCount = playerController.inventory.HowMuchSeeds(vegetable);
                if (GameController.player == playerController)
                {
                    GameController.HUD_Controller_Player.EnableCompostingText(seedStackCount, vegetable, xpWithCurrentBoons * seedStackCount);
                }
                else
                {
                    if(GameController.coopPlayer)
                        if (GameController.coopPlayer == playerController)
                        {
                            GameController.HUD_Controller_Coop.EnableCompostingText(seedStackCount, vegetable, xpWithCurrentBoons * (seedStackCount));
                        }
                }
                playerController.playerInformation.AddExperience(xp * seedStackCount, true, false);
                playerController.inventory.UseSeedStack(vegetable);
                for (int i = 0; i < seedStackCount; i++)
                {
                    GameController.PlayerDidAnAction(MissionActionType.Compost, playerController,vegetable);
                }
            }
            
            // Turning the canvas off and on again makes its components run their OnDisable and
            // OnEnable callbacks once more.
            interactCanvas.SetActive(false);
            interactCanvas.SetActive(true);
        }
    }

    public override void StartInteract(PlayerController playerController)
    {
        var UIResourcesInformation= interactCanvas.GetComponent<UI_ResourcesInformation>();
        if (UIResourcesInformation)
        {
            if (isSingleCompost)
            {
                UIResourcesInformation.StartHoldAnimation(false);   
            }
            else
            {
                UIResourcesInformation.StartHoldAnimation(true);
            }
        }
    }

    public override void EndInteract()
    {
        var UIResourcesInformation = interactCanvas.GetComponent<UI_ResourcesInformation>();
        if (UIResourcesInformation)
        {
            if (isSingleCompost)
            {
                UIResourcesInformation.CancelHoldAnimation(false);
            }
            else
            {
                UIResourcesInformation.CancelHoldAnimation(true);
            }
        }
    }
}
