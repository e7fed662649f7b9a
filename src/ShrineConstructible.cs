using System.Linq;
using MyBox;
using Player;
using TMPro;
using UnityEngine;
using Task = System.Threading.Tasks.Task;

/// <summary>
/// Shrine that adds a flat bonus to the shared xpModifier for as long as this instance exists in
/// the scene.
/// </summary>
public class ShrineConstructible : ConstructibleWorldInstance
{
    [Separator("--- Shrine Statue ---")]
    public GameObject finishedCandles;

    public float percentage;

    private void Start()
    {
        ui_info.constructibleWorldInstance = this;

        // Allows this instance to have a more updated notification regarding daytime
        GameController.OnDaytimeChanged += ChangedDay;
        GameController.OnStatuesXpBoonUnlocked += StatuesXpBoonUnlocked;
        // The bonus is read once here and subtracted again in OnDestroy, so both reads must give
        // the same value for the modifier to return to where it was.
        GameController.xpModifier += GetExtraExp();
    }
    private void StatuesXpBoonUnlocked(float value)
    {
        // Each boon unlock adds its value straight to xpModifier, independent of the amount read
        // by GetExtraExp.
        GameController.xpModifier += value;
    }
    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangedDay;
        GameController.OnStatuesXpBoonUnlocked -= StatuesXpBoonUnlocked;
        // Subtracts the value read now; if increaseXpStatuesModifier changed since Start, the
        // amount removed differs from the amount added.
        GameController.xpModifier -= GetExtraExp();
    }
    private void ChangedDay(int time)
    {
        // Only time 0 (day) refreshes the icons; any other value leaves them as they were.
        if (time != 0) return;
        
        // if the construction is unlocked
        if(unlocked)
        {
            // hide the warning icon UI
            ui_needMaterial.SetActive(false);
            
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

    public override void Interact(PlayerController playerDidAction)
    {
        if(GameStateManager.Instance.CurrentGameState == GameState.Pause)
            return;
        
        // No interaction while currentTime is 1.
        if(GameController.currentTime == (int)TimePeriod.Night)
            return;
        
        
        player = playerDidAction;

        // If the construction is not unlocked yet
        if (!unlocked)
        {
            InteractNotUnlocked(playerDidAction);
            // InteractNotUnlocked may have just finished the build, so unlocked is checked again
            // to swap to the finished look in the same call.
            if (unlocked)
            {
                spriteRenderer.sprite = worldConstruction.constructionDefault;
                finishedCandles.SetActive(true);
                // Once built, the shrine gives nothing further to interact with.
                canInteractWith = false;
            }
        }
        // It will not be removed from the game if it is unlocked
        EndInteract();
    }

    /// <summary>
    /// Restores sprite and icons from the saved stage, since Start and the daytime handler do not
    /// set them up on load.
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
            spriteRenderer.sprite = worldConstruction.constructionDefault;
            finishedCandles.SetActive(true);
            canInteractWith = false;
        } 
    }

    private float GetExtraExp()
    {
        // Example: percentage 0.1 and increaseXpStatuesModifier 0.05 give a bonus of 0.15.
        return percentage + GameController.increaseXpStatuesModifier;
    }
}
