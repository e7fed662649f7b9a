/*
 * A buildable archway that the player unlocks with materials and then toggles between spawning and
 * idle. The shared counter numberOfDemonicArchway is kept equal to the number of archways with
 * spawnMobs set: every change to that flag here, on load and on destroy, adds or removes one.
 * Start subscribes to day changes, and OnDestroy unsubscribes.
 */
using Player;
using UnityEngine;

public class DemonicArchwayConstructible : ConstructibleWorldInstance
{
    private void Start()
    {
        ui_info.constructibleWorldInstance = this;
        GameController.OnDaytimeChanged += ChangedDay;
    }
    
    /// <summary>
    /// Time 0 shows the missing-materials popup on a locked archway. Any other time hides it.
    /// </summary>
    private void ChangedDay(int time)
    {
        if (time != 0)
        {
            ui_needMaterial.SetActive(false);
            return;
        }

        if (unlocked == false)
        {
            PopulatePopupNeedMaterials();
            ui_needMaterial.SetActive(true);
        }
    }
    
    public override void Interact(PlayerController playerDidAction)
    {
        if (GameStateManager.Instance.CurrentGameState == GameState.Pause) return;
        if (GameController.currentTime == (int)TimePeriod.Night) return;
        
        player = playerDidAction;
        if (unlocked == false)
        {
            InteractNotUnlocked(playerDidAction);
            // InteractNotUnlocked may or may not complete the unlock, so spawning starts only if
            // unlocked is now true.
            if (unlocked)
            {
                spawnMobs = true;
                spriteRenderer.sprite = worldConstruction.demonicActiveSprite;
                GameController.gameControllerBehaviour.numberOfDemonicArchway += 1;
                // Turning ui_info off and on again runs its disable and enable handlers once more.
                ui_info.gameObject.SetActive(false);
                ui_info.gameObject.SetActive(true);
            }
        }
        else
        {
            // Each interaction after unlocking flips spawning. The counter moves in the same
            // direction, so pairs of toggles leave it unchanged.
            spawnMobs = !spawnMobs;
            if (!spawnMobs)
            {
                spriteRenderer.sprite = worldConstruction.constructionDefault;
                GameController.gameControllerBehaviour.numberOfDemonicArchway -= 1;
            }
            else
            {
                GameController.gameControllerBehaviour.numberOfDemonicArchway += 1;
                spriteRenderer.sprite = worldConstruction.demonicActiveSprite;
            }

            ui_info.gameObject.SetActive(false);
            ui_info.gameObject.SetActive(true);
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
        if(constructibleController.stage == ConstructibleStage.Built)
        {
            if (spawnMobs == false)
            {
                spriteRenderer.sprite = worldConstruction.constructionDefault;
                return;
            }

            spriteRenderer.sprite = worldConstruction.demonicActiveSprite;
            // A loaded archway that is already spawning counts here. This matches the decrement in
            // OnDestroy.
            GameController.gameControllerBehaviour.numberOfDemonicArchway += 1;
        }
    }

    public void OnDestroy()
    {
        if (spawnMobs)
        {
            GameController.gameControllerBehaviour.numberOfDemonicArchway -= 1;
        }
        
        GameController.OnDaytimeChanged -= ChangedDay;
    }
}
