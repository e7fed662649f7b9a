/*
 * Runs the wardrobe interaction point. When a "Player"-tagged collider enters the trigger, the
 * prompt is bound to that PlayerController and shown, the wardrobe sprite opens with a sound, and
 * the player's wardrobe flag is set; leaving reverses this. Interact opens the wardrobe window on
 * the coop or main HUD, removes control and moves the camera. Closing takes two steps:
 * CloseWindowAction stores the player, and a short delay later CloseWindow uses that stored player
 * to shut the window and restore control, zoom, prompt and camera.
 */
using Player;
using UnityEngine;

public class Wardrobe : MonoBehaviour
{
    [HideInInspector] public static Wardrobe instance;

    public GameObject interactCanvas;
    public SpriteRenderer WardrobeSprite;

    public Sprite Open;
    public Sprite Closed;

    /// <summary>
    /// Holds the player between CloseWindowAction and the delayed CloseWindow, and a second request
    /// before the delay ends overwrites it.
    /// </summary>
    private PlayerController _playerController;
    private void Awake()
    {
        // Only the first wardrobe to wake keeps the static slot, and a later one destroys its own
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
            // The player is bound to the prompt's UI before the canvas is activated.
            interactCanvas.GetComponent<UI_ResourcesInformation>().player = other.GetComponent<PlayerController>();
            interactCanvas.SetActive(true);
            WardrobeSprite.sprite = Open;
            WardrobeSprite.gameObject.GetComponent<AudioSource>().Play();
            other.GetComponent<PlayerController>().thisPlayerCanInteractWithWardrobe = true;

            GameController.StartTutorialIfNeeded(8);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            interactCanvas.SetActive(false);
            gameObject.GetComponent<AudioSource>().Play();
            WardrobeSprite.sprite = Closed;
            other.GetComponent<PlayerController>().thisPlayerCanInteractWithWardrobe = false;
        }
    }

    public void Interact(PlayerController playerController)
    {
        if (playerController.isCoopPlayer) GameController.HUD_Controller_Coop.OpenWardrobeWindow();
        else GameController.HUD_Controller_Player.OpenWardrobeWindow();

        interactCanvas.SetActive(false);

        GameController.RemovePlayerControl(playerController);
        interactCanvas.SetActive(false);

        // The offset is (-10,0,13) when a coop player exists, otherwise (-8,0,8).
        if (GameController.coopPlayer != null)
            playerController.playerCameraFollow.ChangeFocus(gameObject, new Vector3(-10f, 0, 13f));
        else
            playerController.playerCameraFollow.ChangeFocus(gameObject, new Vector3(-8f, 0, 8f));
    }


    public void StartInteract(PlayerController playerController)
    {
        var UI_Controller = interactCanvas.GetComponent<UI_ResourcesInformation>();
        // If the prompt has no UI_ResourcesInformation, nothing is bound and the player does not
        // interact.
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

    public void CloseWindowAction(PlayerController playerController)
    {
        _playerController = playerController;
        // Invoke looks the method up by its string name, so renaming CloseWindow breaks the
        // delayed close only at runtime; the 0.01 s delay moves the close to a later frame.
        Invoke("CloseWindow", 0.01f);
    }
    /// <summary>
    /// Relies on _playerController having been set by CloseWindowAction.
    /// </summary>
    public void CloseWindow()
    {
        if (_playerController.isCoopPlayer) GameController.HUD_Controller_Coop.CloseWardrobeWindow();
        else GameController.HUD_Controller_Player.CloseWardrobeWindow();

        interactCanvas.SetActive(true);
        GameController.RegainPlayerControl(_playerController);
        _playerController.ResetZoomCharacter(false);
        interactCanvas.SetActive(true);
        _playerController.playerCameraFollow.ChangeFocus(_playerController.gameObject, new Vector3(0f, -1, -1f));
    }
}
