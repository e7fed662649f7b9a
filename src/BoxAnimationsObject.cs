/*
 * When enabled, sets the Animator's RewardsBox flag for reward boxes, takes the input of the coop
 * or main player, and subscribes to that player's action named FishingAction. The action only
 * closes the box after CanClick has run, 5.2 seconds after enabling. Closing tells the game
 * controller to close the box animation for the same player and deactivates the object, whose
 * OnDisable then unsubscribes and resets canClick.
 */
using MyBox;
using UnityEngine;
using System.Linq;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class BoxAnimationsObject : MonoBehaviour
{
    private PlayerInput _playerInputActions;
    private InputAction _closeAction;
    private InputAction _aAction;

    public bool IsRewardBox;
    public bool coopAnimation;
    public bool canClick;
    private void OnEnable()
    {
        if (IsRewardBox)
        {
            gameObject.GetComponent<Animator>().SetBool("RewardsBox", true);
        }

        if (coopAnimation)
        {
            _playerInputActions = GameController.coopPlayer.GetComponent<PlayerInput>();
        }
        else
        {
            _playerInputActions = GameController.player.GetComponent<PlayerInput>();
        }

        // FirstOrDefault yields null when the player has no action with that name, and then
        // nothing is subscribed.
        _closeAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("FishingAction"));
        
        if (_closeAction != null)
        {
            _closeAction.performed += CloseAction;
            _closeAction.Enable();
        }
        
        //we do this so the inputs dont get spammed
        Invoke("CanClick", 5.2f);
    }
    
    private void CanClick()
    {
        canClick = true;
    }

    private void OnDisable()
    {
        _closeAction.performed -= CloseAction;
        _closeAction.Disable();
        canClick = false;
    }

    private void CloseAction(InputAction.CallbackContext obj)
    {
        if (!canClick)
        {
            return;
        }
        GameController.gameControllerBehaviour.CloseBoxAnimation(coopAnimation ? GameController.coopPlayer : GameController.player);
        gameObject.SetActive(false);
    }
}
