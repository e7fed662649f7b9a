/*
 * Plays the credits animation once each time the object is enabled and disables the object when
 * the animation ends. Holding the SpeedUp input runs the animator at five times speed until it is
 * released. In the MainMenu scene, it also sets the menu state to Credits on enable and back to
 * Options on disable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

public class Credits : MonoBehaviour
{
    GameControlsInputActions _actions;
    
    public Animator animator;
    
    private void OnEnable()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("MainMenu"))
        {
            MainMenuController.instance.currentState = MenuState.Credits;
        }
        // A new input action set is created on every enable. OnDisable unhooks and disables it.
        _actions = new GameControlsInputActions();
        _actions.Menu.SpeedUp.performed += StartSpeedUp;
        _actions.Menu.SpeedUp.canceled += ReleaseSpeedUp;
        _actions.Menu.SpeedUp.Enable();
        StartCoroutine(PlayAndWaitForAnim("CreditsAnimation"));
    }

    private void StartSpeedUp(InputAction.CallbackContext obj)
    {
        animator.speed = 5f;
    }
    
    private void ReleaseSpeedUp(InputAction.CallbackContext obj)
    {
        animator.speed = 1f;
    }
    
    public IEnumerator PlayAndWaitForAnim(string stateName)
    {
        animator.Play(stateName);
 
        // Wait until we are actually in the state
        while (!animator.GetCurrentAnimatorStateInfo(0).IsName(stateName))
        {
            yield return null;
        }
 
        // For single play from 0 to 1
        while ( (animator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1) < 0.99f)
        {
            yield return null;
        }
        
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("MainMenu"))
        {
            MainMenuController.instance.currentState = MenuState.Options;
        }

        _actions.Menu.SpeedUp.performed -= StartSpeedUp;
        _actions.Menu.SpeedUp.canceled -= ReleaseSpeedUp;
        _actions.Menu.SpeedUp.Disable();
    }
}
