/*
 * Drives an end screen. On enable it stamps the current date, disables the player and any co-op
 * player, and binds the Menu Discord and Select input actions to the two buttons. Input is ignored
 * until a delay elapses, and on a lose screen the Discord action does nothing.
 */
using System;
using MyBox;
using UnityEngine;
using UnityEngine.InputSystem;

public class VictoryScreenBossRush : MonoBehaviour
{
    public TMPro.TextMeshProUGUI dateText;
    public UIElement_Clickable goToMenu;
    public UIElement_Clickable goToDiscord;
    
    private GameControlsInputActions _gameControlsInputActions;
    
    private bool _canClick;
    public bool loseScreen;

    private void OnEnable()
    {
        // The format gives a two-digit day, the full month name, a four-digit year and 24-hour
        // time, followed by a trailing space.
        dateText.text = DateTime.Now.ToString("dd MMMM, yyyy - HH:mm ");
        GameController.player.enabled = false;
        if(GameController.coopPlayer != null)
            GameController.coopPlayer.enabled = false;

        _gameControlsInputActions = new GameControlsInputActions();

        _gameControlsInputActions.Menu.Discord.performed += ToDiscord;
        _gameControlsInputActions.Menu.Select.performed += ToMenu;

        _gameControlsInputActions.Menu.Discord.Enable();
        _gameControlsInputActions.Menu.Select.Enable();
        
        // The delay is 1 second on a lose screen and 13 seconds otherwise.
        Invoke(nameof(CanClickDelay), loseScreen ? 1f : 13);
    }
    private void CanClickDelay()
    {
        _canClick = true;
    }

    private void OnDisable()
    {
        _gameControlsInputActions.Menu.Discord.performed -= ToDiscord;
        _gameControlsInputActions.Menu.Select.performed -= ToMenu;
        
        _gameControlsInputActions.Menu.Discord.Disable();
        _gameControlsInputActions.Menu.Select.Disable();
    }

    private void ToMenu(InputAction.CallbackContext obj)
    {
        if(!_canClick) return;
        
        // Goes through PointerDownGamePad, so the button runs its full gamepad press sequence,
        // including its interactable check.
        goToMenu.PointerDownGamePad();
    }

    private void ToDiscord(InputAction.CallbackContext obj)
    {
        if(!_canClick) return;
        if(loseScreen) return;

        goToDiscord.PointerDownGamePad();
    }
}
