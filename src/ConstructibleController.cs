/*
 * Manages one build plot that a single player can claim by walking into its trigger, except at
 * night. Interacting opens that player's constructibles window, takes away their control and
 * points their camera at the plot; CloseWindowAction undoes this through a short delayed
 * CloseWindow. Once InstantiateNewConstruction places a construction, the plot stops reacting to
 * players. Its state is saved with GetConstructionSerialized and rebuilt by Deserialize, which
 * spawns the prefab and passes it back to InstantiateNewConstruction. _playerController is the
 * shared claim that ties trigger enter, exit, interact and close together.
 */
using Player;
using UnityEngine;

public class ConstructibleController : InteractableSlot
{
    public int instanceId;

    public GameObject interactCanvas;
    
    /// <summary>
    /// Player currently holding the plot, or null when it is free. Only trigger enter sets it and
    /// only that same player's exit clears it, so a second player entering while it is held is
    /// ignored.
    /// </summary>
    private PlayerController _playerController;

    /// <summary>
    /// True once a construction exists; every interaction path returns early while it is set.
    /// </summary>
    public bool hasConstruction;

    public ConstructibleWorldInstance constructible;
    public ConstructibleStage stage;
    public SpriteRenderer spriteRendererNoConstruction;
    public SpriteRenderer spriteRendererPreview;
    public SpriteRenderer plotImage;

    /// <summary>
    /// Does nothing at night, while another player holds the plot, or once the plot is built;
    /// otherwise a collider tagged Player claims the plot, and the prompt canvas is pointed at that
    /// player and shown.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }

        if (_playerController != null) return;
        if (hasConstruction) return;

        if (other.tag.Equals("Player"))
        {
            _playerController = other.GetComponent<PlayerController>(); 
            interactCanvas.GetComponent<UI_ResourcesInformation>().player = other.GetComponent<PlayerController>();
            interactCanvas.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }
        // Exits by any player other than the holder leave the plot claimed and the canvas as it
        // is.
        if (other.GetComponent<PlayerController>() != _playerController) return;
        if (hasConstruction) return;

        if (other.tag.Equals("Player"))
        {
            if (other.GetComponent<PlayerController>() == _playerController)
                _playerController = null;
            interactCanvas.SetActive(false);
        }
    }


    public override void StartInteract(PlayerController playerController)
    {
        Interact(playerController);
    }

    public override void Interact(PlayerController playerController)
    {
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }
        // Only the player who claimed the plot in OnTriggerEnter may open the window.
        if (playerController != _playerController) return;

        if (hasConstruction) return;

        // The coop player gets the window on the coop HUD controller, everyone else on the main
        // one.
        if (playerController.isCoopPlayer)
        {
            GameController.HUD_Controller_Coop.OpenConstructiblesWindow(this);
        }
        else
        {
            GameController.HUD_Controller_Player.OpenConstructiblesWindow(this);
        }
        

        interactCanvas.SetActive(false);
        GameController.RemovePlayerControl(playerController);
        interactCanvas.SetActive(false);
        FocusSpot(playerController);
        GameController.StartTutorialIfNeeded(11);
    }

    /// <summary>
    /// With a coop player present, both players use camera local position (-8,4,25) and a focus
    /// offset 8 units forward, one unit lower for the coop player; alone, the focus is (0,4,4) and
    /// the camera sits at (-20,3,25).
    /// </summary>
    private void FocusSpot(PlayerController playerController)
    {
        if (GameController.coopPlayer != null)
        {
            playerController.playerCameraFollow.ChangeFocus(gameObject, playerController.isCoopPlayer ? new Vector3(0, -1, 8) : new Vector3(0, 0, 8));
            playerController.playerCamera.transform.localPosition =  new Vector3(-8, 4, 25);
        }
        else
        {
            playerController.playerCameraFollow.ChangeFocus(gameObject, new Vector3(0, 4, 4));
            playerController.playerCamera.transform.localPosition =  new Vector3(-20, 3, 25);
        }
    }

    /// <summary>
    /// Invoke finds CloseWindow by its name string after 0.01 seconds, so renaming that method
    /// breaks this call without a compile error.
    /// </summary>
    public void CloseWindowAction(PlayerController playerController)
    {
        Invoke("CloseWindow", 0.01f);
    }
    /// <summary>
    /// Reverses Interact for the holder: closes the window, returns control, resets zoom and
    /// refocuses the camera on the player at (0,-1,-1). The prompt returns only if nothing was
    /// built meanwhile. _playerController stays set, so the same player can interact again without
    /// re-entering.
    /// </summary>
    public void CloseWindow()
    {
        if (_playerController.isCoopPlayer)
        {
            GameController.HUD_Controller_Coop.CloseConstructiblesWindow();
        }
        else
        {
            GameController.HUD_Controller_Player.CloseConstructiblesWindow();
        }
        
        GameController.RegainPlayerControl(_playerController);
        
        _playerController.ResetZoomCharacter(false);
        if (hasConstruction == false)
        {
            interactCanvas.SetActive(true);
        }

        _playerController.playerCameraFollow.ChangeFocus(_playerController.gameObject, new Vector3(0, -1, -1));
    }

    /// <summary>
    /// Binds the instance to the plot, copies the stored values onto it and marks the plot
    /// occupied: the BoxCollider is disabled so its trigger stops firing, and the prompt and plot
    /// sprite are hidden. demonicSpawnMob only applies to a DemonicArchway. With deserializing set,
    /// the instance finishes its own loading after these values are in place.
    /// </summary>
    public void InstantiateNewConstruction(ConstructibleStage currentStage, ConstructibleWorldInstance constructibleWorldInstance, int resourceOneInStorage, int resourceTwoInStorage, int numberOfKillsSoulsCollector, bool canInteract, bool unlocked, bool demonicSpawnMob, bool deserializing = false)
    {
        hasConstruction = true;
        stage = currentStage;
        constructible = constructibleWorldInstance;
        constructible. worldConstruction = constructibleWorldInstance.worldConstruction;
        constructible.resourceOneInStorage = resourceOneInStorage;
        constructible.resourceTwoInStorage = resourceTwoInStorage;
        constructible.canInteractOnThisDay = canInteract;
        constructible.unlocked = unlocked;
        constructible.SetNumberKillsSoulsCollector(numberOfKillsSoulsCollector);
        constructible.constructibleController = this;
        GetComponent<BoxCollider>().enabled = false;
        interactCanvas.SetActive(false);
        spriteRenderer.enabled = false;
        if (constructible.worldConstruction.constructibleType == ConstructibleType.DemonicArchway)
        {
            constructible.spawnMobs = demonicSpawnMob;
        }

        if (deserializing)
        {
            constructible.CompleteDeserialization();
        }
    }

    public ConstructibleSerializable GetConstructionSerialized()
    {
        // Defaults: id -1 and zero resources, which is what NoConstruction and any unlisted stage
        // keep.
        var serialization = new ConstructibleSerializable
        {
            instanceId = instanceId,
            stage = stage,
            resourceOneInStorage = 0,
            resourceTwoInStorage = 0,
            constructibleId = -1,
            canInteract = false
        };
        
        switch (stage)
        {
            case ConstructibleStage.NoConstruction:
                serialization.resourceOneInStorage = 0;
                serialization.resourceTwoInStorage = 0;
                break;
            // Both stages save the construction id and its stored state. The kill count is written
            // only for SoulsCollector and UndertidePortal types and otherwise keeps the record's
            // default.
            case ConstructibleStage.UnderConstruction: case ConstructibleStage.Built:
            {
                serialization.constructibleId = constructible.worldConstruction.id;
                serialization.resourceOneInStorage = constructible.resourceOneInStorage;
                serialization.resourceTwoInStorage = constructible.resourceTwoInStorage;
                serialization.unlocked = constructible.unlocked;
                serialization.canInteract = constructible.canInteractOnThisDay;
                serialization.demonicSpawnMobs = constructible.spawnMobs;
                if (constructible.worldConstruction != null)
                {
                    if (constructible.worldConstruction.constructibleType == ConstructibleType.SoulsCollector || constructible.worldConstruction.constructibleType == ConstructibleType.UndertidePortal)
                    {
                        serialization.numberOfKillsSoulsCollector = constructible.GetSoulsCollectorNumberOfKills();
                    }
                }
                break;
            }
        }
        return serialization;
    }

    /// <summary>
    /// Shows the preview sprite in place of the empty-plot sprite; DisablePreview swaps them back.
    /// </summary>
    public void EnablePreview(Sprite sprite)
    {
        spriteRendererPreview.sprite = sprite;
        spriteRendererPreview.gameObject.SetActive(true);
        spriteRendererNoConstruction.gameObject.SetActive(false);
    }

    public void DisablePreview()
    {
        spriteRendererPreview.gameObject.SetActive(false);
        spriteRendererNoConstruction.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each saved stage spawns the prefab looked up by constructibleId at the plot, parents it and
    /// clears its local rotation before binding it. NoConstruction matches no case and leaves the
    /// plot empty.
    /// </summary>
    public void Deserialize(ConstructibleSerializable constructibleSerializable)
    {
        stage = constructibleSerializable.stage;
        GameObject construction;
        switch (stage)
        {
            case ConstructibleStage.UnderConstruction:
                construction = Instantiate(GameController.databasesController.GetConstructibleById(constructibleSerializable.constructibleId).constructionPrefab, transform.position, Quaternion.identity);
                construction.transform.SetParent(transform);
                construction.transform.localRotation = Quaternion.identity;
                // The under-construction path passes 0 kills; only a Built record restores
                // numberOfKillsSoulsCollector.
                InstantiateNewConstruction(ConstructibleStage.UnderConstruction, construction.GetComponent<ConstructibleWorldInstance>(), constructibleSerializable.resourceOneInStorage, constructibleSerializable.resourceTwoInStorage, 0, constructibleSerializable.canInteract, constructibleSerializable.unlocked, constructibleSerializable.demonicSpawnMobs, true);
                break;
            case ConstructibleStage.Built:
                construction = Instantiate(GameController.databasesController.GetConstructibleById(constructibleSerializable.constructibleId).constructionPrefab ,transform.position, Quaternion.identity);
                construction.transform.SetParent(transform);
                construction.transform.localRotation = Quaternion.identity;
                InstantiateNewConstruction(ConstructibleStage.Built, construction.GetComponent<ConstructibleWorldInstance>(), constructibleSerializable.resourceOneInStorage, constructibleSerializable.resourceTwoInStorage, constructibleSerializable.numberOfKillsSoulsCollector, constructibleSerializable.canInteract, constructibleSerializable.unlocked, constructibleSerializable.demonicSpawnMobs, true);
                break;
        }
    }

    /// <summary>
    /// Places a built RangedStatue without a save record: no stored resources or kills, unlocked,
    /// not interactable today and no mob spawning. deserializing is true so CompleteDeserialization
    /// still runs.
    /// </summary>
    public void ActivateGargoyleForPacifistMode()
    {
        GameObject construction = Instantiate(GameController.databasesController.GetConstructibleByType(ConstructibleType.RangedStatue).constructionPrefab, transform.position, Quaternion.identity);
        construction.transform.SetParent(transform);
        construction.transform.localRotation = Quaternion.identity;
        InstantiateNewConstruction(ConstructibleStage.Built, construction.GetComponent<ConstructibleWorldInstance>(), 0, 0, 0, false, true, false, deserializing: true);
    }
}
