/*
 * A world constructible that players unlock by depositing one or two resource types over one or
 * more interactions. InteractNotUnlocked does one of three things: it rejects the attempt with a
 * no-materials message, completes the build when stored plus carried amounts cover the cost, or
 * moves what the player carries into resourceOneInStorage and resourceTwoInStorage. Trigger enter
 * and exit swap between the info panel and the need-materials and ready popups, and both do
 * nothing at night. GetHungerCost supplies the charge made on completion, and the virtual
 * serialization hooks let derived types save and restore their own state.
 */
using Database.Scripts;
using MyBox;
using Player;
using UnityEngine;
using UnityEngine.UI;

public class ConstructibleWorldInstance : InteractableSlot
{
    [Separator("--- Constructible Instance Info ---")]
    public int instanceId;
    public ConstructibleController constructibleController;
    public ConstructiblesDatabaseEntry worldConstruction;
    /// <summary>
    /// Amounts already deposited toward resourcesCost[0] and resourcesCost[1]. They persist across
    /// interactions, and both are reset to zero when the construction is unlocked.
    /// </summary>
    public int resourceOneInStorage;
    public int resourceTwoInStorage;
    /// <summary>
    /// Set by TriggerEnter and cleared by TriggerExit.
    /// </summary>
    public PlayerController player;
    public bool unlocked = false;
    /// <summary>
    /// Cleared when the construction is unlocked; TriggerExit shows the ready popup only while this
    /// is true.
    /// </summary>
    public bool canInteractOnThisDay;
	
    /// <summary>
    /// When false, TriggerEnter still records the player but leaves every popup and the info panel
    /// untouched.
    /// </summary>
    public bool showCanvas = true;

    public UI_ResourcesInformation ui_info;
    public GameObject ui_ready;
    public GameObject ui_needMaterial;
    public GameObject ui_needMaterialOne;
    public Image ui_needMaterialImageOne;
    public GameObject ui_needMaterialTwo1;
    public GameObject ui_needMaterialTwo2;
    public Image ui_needMaterialImageTwo1;
    public Image ui_needMaterialImageTwo2;
    public int numberOfKills;
    
    [Separator("Demonic Archway")]
    public bool spawnMobs = false;

    /// <summary>
    /// The base version returns a default-constructed object, and Deserialize and
    /// CompleteDeserialization do nothing; derived types can override all three to carry their own
    /// state.
    /// </summary>
    public virtual WorldConstructionsSerializable GetConstructionSerialized()
    {
        return new WorldConstructionsSerializable();
    }

    public virtual void Deserialize(WorldConstructionsSerializable construction)
    {
        
    }

    /// <summary>
    /// Only drives the hold animation on the info panel; resource handling happens in
    /// InteractNotUnlocked.
    /// </summary>
    public override void StartInteract(PlayerController playerController)
    {
        ui_info.StartHoldAnimation();
    }

    public override void EndInteract()
    {
        ui_info.CancelHoldAnimation();
    }

    /// <summary>
    /// Requires at least one entry in resourcesCost and compares stored amounts only, not the
    /// inventory. Both icons show when both resources are short; otherwise the single icon slot
    /// shows whichever resource is short, checking the first before the second. Any count other
    /// than two is treated as a single-resource cost.
    /// </summary>
    public void PopulatePopupNeedMaterials()
    {
        ResourceCost resOne = worldConstruction.resourcesCost[0];
        bool hasTwoResources = worldConstruction.resourcesCost.Count == 2;
        ui_needMaterialOne.SetActive(false);
        ui_needMaterialTwo1.SetActive(false);
        ui_needMaterialTwo2.SetActive(false);
        if (hasTwoResources)
        {
            ResourceCost resTwo = null;
            resTwo = worldConstruction.resourcesCost[1];
            if (resourceOneInStorage < resOne.amount && resourceTwoInStorage < resTwo.amount)
            {
                ui_needMaterialTwo1.SetActive(true);
                ui_needMaterialImageTwo1.sprite = resOne.resource.image;
                ui_needMaterialTwo2.SetActive(true);
                ui_needMaterialImageTwo2.sprite = resTwo.resource.image;
            }
            else
            {
                if (resourceOneInStorage < resOne.amount)
                {
                    ui_needMaterialOne.SetActive(true);
                    ui_needMaterialImageOne.sprite = resOne.resource.image;
                }
                else if (resourceTwoInStorage < resTwo.amount)
                {
                    ui_needMaterialOne.SetActive(true);
                    ui_needMaterialImageOne.sprite = resTwo.resource.image;
                }
            }
        }
        else
        {
            if (resourceOneInStorage < resOne.amount)
            {
                ui_needMaterialOne.SetActive(true);
                ui_needMaterialImageOne.sprite = resOne.resource.image;
            }
        }
    }
    
    /// <summary>
    /// Example with two resources: the cost is 10 and 5, 3 and 0 are stored, and the player carries
    /// 4 and 2. Because 3 + 4 &lt; 10, the deposit branch raises storage to 7 and 2 and removes 4
    /// and 2 from the inventory. On a later call carrying 5 and 3, 7 + 5 ≥ 10 and 2 + 3 ≥ 5, so the
    /// construction unlocks and only 3 and 3 are taken.
    /// </summary>
    public void InteractNotUnlocked(PlayerController playerDidAction)
    {
        //Get resources from the inventory
        ResourceCost resourceOne = worldConstruction.resourcesCost[0];
        // A cost list with more than two entries follows the single-resource branch, so only its
        // first entry is checked and charged.
        bool hasTwoResources = worldConstruction.resourcesCost.Count == 2;
        ResourceCost resourceTwo = null;
        if (hasTwoResources)
        {
            resourceTwo = worldConstruction.resourcesCost[1];
        }
        
        var amountOfResourcesOne = playerDidAction.inventory.GetResourceAmount(resourceOne);

        if (hasTwoResources)
        {
            var amountOfResourceTwo = playerDidAction.inventory.GetResourceAmount(resourceTwo);
            // Rejects only when the player carries none of either resource; carrying some of just
            // one falls through to the checks below.
            if (amountOfResourcesOne == 0 && amountOfResourceTwo == 0)
            {
                //Needs to have resources feedback because player has no resources in inventory
                if (playerDidAction.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                }
                else
                {
                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                }
                
                return;
            }
            //Player can unlock with current amount in inventory
            else if (resourceOneInStorage + amountOfResourcesOne >= resourceOne.amount && resourceTwoInStorage + amountOfResourceTwo >= resourceTwo.amount)
            {
                // Well builds report an extra mission action and unlock an achievement before the
                // generic blueprint action that every build reports.
                if (worldConstruction.constructibleType == ConstructibleType.Well)
                {
                    GameController.PlayerDidAnAction(MissionActionType.BuildWell, playerDidAction);
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.UNLOCK_WELL);
                }
                
                GameController.PlayerDidAnAction(MissionActionType.BuildBlueprint, playerDidAction);
                
                unlocked = true;
                
                // Marks the construction built on its controller; unlocked is the flag TriggerExit
                // checks to stop showing the need-materials popup.
                constructibleController.stage = ConstructibleStage.Built;
                
                // Charges the player GetHungerCost through ConsumeThirstOnAction at this
                // construction's position.
                playerDidAction.ConsumeThirstOnAction(GetHungerCost(), transform.position);
                
                // Only the remainder not already stored is taken from the inventory; for example,
                // a cost of 10 with 7 stored takes 3.
                playerDidAction.inventory.UseResources(new (){new(){amount = (resourceOne.amount - resourceOneInStorage), resource = resourceOne.resource}, new(){amount = (resourceTwo.amount - resourceTwoInStorage), resource = resourceTwo.resource}});
                
                canInteractOnThisDay = false;
                // The panel is switched off and, except for shrines, straight back on, so
                // components on it receive OnDisable and then OnEnable again.
                ui_info.gameObject.SetActive(false);

                if (worldConstruction.constructibleType != ConstructibleType.Shrine)
                {
                    ui_info.gameObject.SetActive(true);
                }

                // Storage is cleared because the deposited amounts are used up by the completed
                // build.
                resourceOneInStorage = 0;
                resourceTwoInStorage = 0;
                
                return;
            }
            else
            {
                // When the first resource is already fully stored and the player carries none of
                // the second, nothing can be deposited, so the player gets the no-materials
                // message rather than a silent no-op.
                if (resourceOneInStorage >= worldConstruction.resourcesCost[0].amount && amountOfResourceTwo == 0)
                {
                    //Needs to have resources feedback because player has no resources in inventory
                    if (playerDidAction.isCoopPlayer)
                    {
                        GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                    }
                    else
                    {
                        GameController.HUD_Controller_Player.EnableNoMaterialsText();
                    }
                    
                    return;
                }
                
                // The same case with the two resources swapped.
                if (resourceTwoInStorage >= worldConstruction.resourcesCost[1].amount && amountOfResourcesOne == 0)
                {
                    //Needs to have resources feedback because player has no resources in inventory
                    if (playerDidAction.isCoopPlayer)
                    {
                        GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                    }
                    else
                    {
                        GameController.HUD_Controller_Player.EnableNoMaterialsText();
                    }
                    return;
                }

                // Each deposit is capped at what is still missing. With a cost of 10 and 5, 7 and
                // 0 stored, and 5 and 2 carried, the total of 12 covers the first resource but 2
                // does not cover the second, so this adds 3 (not 5) and the next block adds 2.
                if (resourceOneInStorage < resourceOne.amount)
                {
                    var amountToAdd = amountOfResourcesOne;
                    if (resourceOneInStorage + amountOfResourcesOne > resourceOne.amount)
                    {
                        amountToAdd = resourceOne.amount - resourceOneInStorage;
                    }
                
                    resourceOneInStorage += amountToAdd;

                    playerDidAction.inventory.UseResourceAmount(resourceOne, amountToAdd);
                }

                // Reads the amount from resourcesCost[1], the same entry held in resourceTwo.
                if (resourceTwoInStorage < worldConstruction.resourcesCost[1].amount)
                {
                    var amountToAdd = amountOfResourceTwo;
                    if (resourceTwoInStorage + amountOfResourceTwo > resourceTwo.amount)
                    {
                        amountToAdd = resourceTwo.amount - resourceTwoInStorage;
                    }
                
                    resourceTwoInStorage += amountToAdd;

                    playerDidAction.inventory.UseResourceAmount(resourceTwo, amountToAdd);
                }
            }
                
            // After a partial deposit the panel is cycled off and on, as on the unlock path, so
            // its OnDisable and OnEnable run again.
            ui_info.gameObject.SetActive(false);
            ui_info.gameObject.SetActive(true);
        }
        else
        {
            // Single-resource cost with the same three outcomes: reject when carrying none, unlock
            // when stored plus carried covers the cost, otherwise deposit up to the shortfall.
            if (amountOfResourcesOne == 0)
            {
                //Needs to have resources feedback because player has no resources in inventory
                if (playerDidAction.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                }
                else
                {
                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                }
                
                return;
            }
            //Player can unlock with current amount in inventory
            else if (resourceOneInStorage + amountOfResourcesOne >= resourceOne.amount)
            {
                if (worldConstruction.constructibleType == ConstructibleType.Well)
                {
                    GameController.PlayerDidAnAction(MissionActionType.BuildWell, playerDidAction);
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.UNLOCK_WELL);
                }
                
                GameController.PlayerDidAnAction(MissionActionType.BuildBlueprint, playerDidAction);
                
                unlocked = true;
                
                constructibleController.stage = ConstructibleStage.Built;
                
                playerDidAction.ConsumeThirstOnAction(GetHungerCost(), transform.position);
                
                playerDidAction.inventory.UseResources(new (){new(){amount = (resourceOne.amount - resourceOneInStorage), resource = resourceOne.resource}});
                
                canInteractOnThisDay = false;
                ui_info.gameObject.SetActive(false);

                if (worldConstruction.constructibleType != ConstructibleType.Shrine)
                {
                    ui_info.gameObject.SetActive(true);
                }

                // resourceTwoInStorage is reset here too, although a single-resource cost never
                // adds to it.
                resourceOneInStorage = 0;
                resourceTwoInStorage = 0;
                
                return;
            }
            else
            {
                if (resourceOneInStorage < resourceOne.amount)
                {
                    var amountToAdd = amountOfResourcesOne;
                    if (resourceOneInStorage + amountOfResourcesOne > resourceOne.amount)
                    {
                        amountToAdd = resourceOne.amount - resourceOneInStorage;
                    }
                
                    resourceOneInStorage += amountToAdd;

                    playerDidAction.inventory.UseResourceAmount(resourceOne, amountToAdd);
                }
            }
                
            ui_info.gameObject.SetActive(false);
            ui_info.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// At night, entering does nothing at all, not even the base trigger handling or recording the
    /// player.
    /// </summary>
    public override void TriggerEnter(PlayerController playerThatDoesAction)
    {
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }
        
        base.TriggerEnter(playerThatDoesAction);
        
        player = playerThatDoesAction;
        
        // showUI is a GameController-wide switch and showCanvas a per-instance one; either being
        // off skips the popup changes below, while the player stays recorded.
        if (!GameController.showUI || !showCanvas)
        {
            return;
        }

        // Both popups are optional and null-checked; the info panel is not, and it replaces them
        // while the player is inside.
        if (ui_needMaterial != null)
        {
            ui_needMaterial.SetActive(false);
        }
        if (ui_ready != null)
        {
            ui_ready.SetActive(false);
        }

        ui_info.gameObject.SetActive(true);
    }

    #region Trigger Methods

    /// <summary>
    /// Mirrors TriggerEnter: skipped at night, otherwise hides the info panel and restores
    /// whichever popups apply.
    /// </summary>
    public override void TriggerExit(PlayerController playerLeaving)
    {
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }
        
        base.TriggerExit(player);
        
        player = null;
        
        // The need-materials popup is refreshed from storage before it is shown, and only for
        // constructions not yet unlocked.
        if (ui_needMaterial != null && !unlocked)
        {
            PopulatePopupNeedMaterials();
            ui_needMaterial.SetActive(true);
        }

        if (ui_ready != null && canInteractOnThisDay)
        {
            ui_ready.SetActive(true);
        }

        ui_info.gameObject.SetActive(false);
    }

    #endregion

    public virtual void CompleteDeserialization()
    {
        
    }

    #region Hunger Costs

    /// <summary>
    /// Subtracts the GameController reduction modifier and the saved meta-progression modifier from
    /// the construction's hunger cost, then halves the result rounding up in Pacifist mode.
    /// Example: cost 5 with reductions of 1 and 1 gives 3, and Pacifist gives Mathf.CeilToInt(1.5)
    /// = 2. During a Blood Moon, 3 is added and returned directly; in every other case a negative
    /// result is raised to 0.
    /// </summary>
    public int GetHungerCost()
    {
        var hungerCost = 
            (worldConstruction.hungerCost) 
            - (int) GameController.reduceHungerCostCompleteConstructionsModifier
        - (int) SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentReducedHungerCostModifier;

        if (GameController.GameMode == GameMode.Pacifist)
        {
            hungerCost = Mathf.CeilToInt(hungerCost / 2f);
        }

        if (GameController.currentBiome.weather.type == WeatherType.BloodMoon)
        {
            return hungerCost + 3;
        }
            
        return hungerCost < 0 ? 0 : hungerCost;
    }
    
    #endregion
    
    #region Souls Collection Setters e Getters

    /// <summary>
    /// numberOfKills is only a stored value here; these two methods read and write it with no other
    /// logic.
    /// </summary>
    public int GetSoulsCollectorNumberOfKills()
    {
        return numberOfKills;
    }

    public void SetNumberKillsSoulsCollector(int value)
    {
        numberOfKills = value;
    }

    #endregion
    
    
}
