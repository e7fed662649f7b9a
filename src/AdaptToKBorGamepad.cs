/*
 * Base behaviour for UI pieces that switch between keyboard and gamepad display. Start subscribes
 * DeviceChanged to the device-change event of PlayerInputListener and, in the MainMenu scene, to
 * that of MainMenuController; each event calls the virtual DeviceChangedActions, which subclasses
 * override to redraw. OnDestroy removes the same handlers. IsPlayerPlayingWithGamepad chooses
 * which player to ask from whichever reference is set.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class AdaptToKBorGamepad : MonoBehaviour
{
    public OverPlant overPlant;
    public UI_ResourcesInformation uI_ResourcesInformation;
    public HUD_Controller hUD_Controller;

    private void Start()
    {
        if (PlayerInputListener.instance != null)
        {
            PlayerInputListener.instance.OnDeviceChanged += DeviceChanged;
        }

        // The main menu raises device changes on its own controller; the same scene test gates the
        // unsubscribe in OnDestroy.
        if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
        {
            MainMenuController.instance.OnDeviceChanged += DeviceChanged;
        }
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// The flag is ignored; subclasses query IsPlayerPlayingWithGamepad again instead.
    /// </summary>
    private void DeviceChanged(bool playingWithGamepad)
    {
        DeviceChangedActions();
    }

    public virtual void DeviceChangedActions()
    {
    }

    private void OnDestroy()
    {
        if (PlayerInputListener.instance != null)
        {
            PlayerInputListener.instance.OnDeviceChanged -= DeviceChanged;
        }

        if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
        {
            MainMenuController.instance.OnDeviceChanged -= DeviceChanged;
        }
    }

    public bool IsPlayerPlayingWithGamepad()
    {
        // Only the first non-null reference, in the order overPlant, uI_ResourcesInformation,
        // hUD_Controller, is consulted; if it is set but has no player, the result is false and
        // the others are not tried.
        if(overPlant != null)
        {
            if(overPlant.player != null)
            {
                return GameController.IsThisPlayerPlayingWithGamepad(overPlant.player);
            }
        }
        else if(uI_ResourcesInformation != null)
        {
            if(uI_ResourcesInformation.player != null)
            {
                return GameController.IsThisPlayerPlayingWithGamepad(uI_ResourcesInformation.player);
            }
        }
        else if (hUD_Controller != null)
        {
            if (hUD_Controller.playerAssociated != null)
            {
                return GameController.IsThisPlayerPlayingWithGamepad(hUD_Controller.playerAssociated);
            }
        }
        else
        {
            if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
                {
                    return GameController.playerIsPlayingWithGamepad;
            }
            else if(SceneManager.GetActiveScene().name.Equals("Voltaire Animatic wip"))
            {
                // With no player reference, the wip scene counts as gamepad play when the first
                // registered input device is a gamepad.
                var devices = InputSystem.devices;
                if (devices[0] is Gamepad)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        return false;
    }
}
