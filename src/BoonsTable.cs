/*
 * Turns this object into the boons interaction point. When a "Player"-tagged collider enters the
 * trigger, it shows the prompt canvas, switches the Reliquarium sprite to Open with a sound, binds
 * the prompt to that PlayerController and sets its boons flag. Leaving restores the Closed sprite,
 * plays this object's own sound and clears the flag. Interact opens the boons window on the coop
 * or main HUD, removes player control, hides the prompt and refocuses the camera, and CloseWindow
 * restores control, zoom, prompt and camera in turn.
 */
using Player;
using UnityEngine;

public class BoonsTable : MonoBehaviour
{
    [HideInInspector] public static BoonsTable instance;

    public GameObject interactCanvas;

    public SpriteRenderer Reliquarium;
    public Sprite Open;
    public Sprite Closed;

    private void Awake()
    {
        // The first table to wake keeps the static slot, and a later duplicate destroys its own
        // GameObject.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            interactCanvas.SetActive(true);
            Reliquarium.sprite = Open;
            // The opening sound comes from the Reliquarium's AudioSource, while the exit sound
            // uses this object's AudioSource, so both components must exist.
            Reliquarium.gameObject.GetComponent<AudioSource>().Play();
            interactCanvas.GetComponent<UI_ResourcesInformation>().player = other.GetComponent<PlayerController>();
            other.GetComponent<PlayerController>().thisPlayerCanInteractWithBoonsTable = true;

            GameController.StartTutorialIfNeeded(8);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            interactCanvas.SetActive(false);
            gameObject.GetComponent<AudioSource>().Play();
            Reliquarium.sprite = Closed;
            other.GetComponent<PlayerController>().thisPlayerCanInteractWithBoonsTable = false;
        }
    }

    public void Interact(PlayerController playerController)
    {
        if (playerController.isCoopPlayer) GameController.HUD_Controller_Coop.OpenBoonsWindow();
        else GameController.HUD_Controller_Player.OpenBoonsWindow();

        GameController.RemovePlayerControl(playerController);
        interactCanvas.SetActive(false);

        // The camera offset is (-8,0,6) when a coop player exists, otherwise (-2,0,3).
        if (GameController.coopPlayer != null)
            playerController.playerCameraFollow.ChangeFocus(gameObject, new Vector3(-8f, 0, 6f));
        else
            playerController.playerCameraFollow.ChangeFocus(gameObject, new Vector3(-2f, 0, 3f));
    }

    public void StartInteract(PlayerController playerController)
    {
        var UI_Controller = interactCanvas.GetComponent<UI_ResourcesInformation>();
        // The player is bound and InteractWithWorld is called only if the prompt carries
        // UI_ResourcesInformation.
        if (UI_Controller)
        {
            UI_Controller.player = playerController;
            playerController.InteractWithWorld();
        }
    }

    public void EndInteract()
    {
        if (interactCanvas.GetComponent<UI_ResourcesInformation>())
            interactCanvas.GetComponent<UI_ResourcesInformation>().CancelHoldAnimation(false);
    }

    public void CloseWindow(PlayerController playerController)
    {
        if (playerController.isCoopPlayer) GameController.HUD_Controller_Coop.CloseBoonsWindow();
        else GameController.HUD_Controller_Player.CloseBoonsWindow();

        // Control is handed back before the zoom reset and the prompt reappear, and the camera
        // then returns to the player at offset (0,-1,-1).
        GameController.RegainPlayerControl(playerController);
        playerController.ResetZoomCharacter(false);
        interactCanvas.SetActive(true);
        playerController.playerCameraFollow.ChangeFocus(playerController.gameObject, new Vector3(0f, -1, -1f));
    }
}
