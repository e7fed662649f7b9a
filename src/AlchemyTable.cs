/*
 * Turns this object into a scene interaction point for alchemy. When a "Player"-tagged collider
 * enters the trigger, it shows a prompt canvas and a particle effect, binds the prompt to that
 * PlayerController and flags the player as able to interact. StartInteract and EndInteract pass
 * the hold interaction through the prompt, and Interact opens the alchemy window on the coop or
 * main HUD, takes away control and moves the camera here. CloseWindow undoes those steps, and
 * leaving the trigger hides the prompt and clears the flag.
 */
using Player;
using UnityEngine;

public class AlchemyTable : MonoBehaviour
{
    [HideInInspector] public static AlchemyTable instance;

    public GameObject interactCanvas;
    public GameObject ParticlefxOBJ;

    private void Awake()
    {
        // The first table to wake claims the static slot, and any later copy destroys its own
        // GameObject, so instance stays on the first one.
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
            ParticlefxOBJ.SetActive(true);
            // The prompt is bound to whichever player entered last, so if both players stand in
            // the trigger, the later arrival replaces the earlier one.
            interactCanvas.GetComponent<UI_ResourcesInformation>().player = other.GetComponent<PlayerController>();
            other.GetComponent<PlayerController>().thisPlayerCanInteractWithAlchemyTable = true;

            GameController.StartTutorialIfNeeded(8);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            interactCanvas.SetActive(false);
            ParticlefxOBJ.SetActive(false);
            gameObject.GetComponent<AudioSource>().Play();
            other.GetComponent<PlayerController>().thisPlayerCanInteractWithAlchemyTable = false;
        }
    }

    public void Interact(PlayerController playerController)
    {
        if (playerController.isCoopPlayer) GameController.HUD_Controller_Coop.OpenAlchemyWindow();
        else GameController.HUD_Controller_Player.OpenAlchemyWindow();

        interactCanvas.SetActive(false);
        GameController.RemovePlayerControl(playerController);

        // The offset depends on whether a coop player exists, not on who interacts: (-5,0,10) with
        // coop and (0,0,5) alone.
        if (GameController.coopPlayer != null)
            playerController.playerCameraFollow.ChangeFocus(gameObject, new Vector3(-5f, 0, 10f));
        else
            playerController.playerCameraFollow.ChangeFocus(gameObject, new Vector3(0f, 0, 5f));
    }

    public void StartInteract(PlayerController playerController)
    {
        var UI_Controller = interactCanvas.GetComponent<UI_ResourcesInformation>();
        // Without the UI component on the prompt, nothing is bound and InteractWithWorld is not
        // called.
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
        if (playerController.isCoopPlayer) GameController.HUD_Controller_Coop.CloseAlchemyWindow();
        else GameController.HUD_Controller_Player.CloseAlchemyWindow();

        GameController.RegainPlayerControl(playerController);
        playerController.ResetZoomCharacter(false);
        // The prompt is shown again without checking the trigger, then the camera refocuses on the
        // player at offset (0,-1,-1).
        interactCanvas.SetActive(true);
        playerController.playerCameraFollow.ChangeFocus(playerController.gameObject, new Vector3(0f, -1, -1f));

    }
}
