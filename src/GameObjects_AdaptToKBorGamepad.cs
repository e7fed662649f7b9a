/*
 * Shows one list of GameObjects and hides the other, depending on whether gamepad or keyboard is
 * in use. The choice is made on enable, again 0.1 s later, and on every device-change notification
 * from the base class. In the scene named "Voltaire Animatic wip" the decision comes from the
 * first device of the assigned PlayerInput instead, and Update repeats it every frame; in other
 * scenes Update does nothing. Objects made visible in the MainMenu scene are passed to
 * GameController.Fix_Size_For_Content.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;
using MyBox;

public class GameObjects_AdaptToKBorGamepad : AdaptToKBorGamepad
{
    public List<GameObject> keyboardGameObjects;
    public List<GameObject> gamepadGameObjects;

    /// <summary>
    /// playerInput is read only in the wip scene, where it must be assigned and own at least one
    /// device, because devices[0] is indexed directly.
    /// </summary>
    [Separator("ONLY USED WIP SCENE")]
    [FormerlySerializedAs("PlayerInput")]
    public PlayerInput playerInput;

    /// <summary>
    /// Applies the state at once, then again 0.1 s later through Invoke, which finds the method by
    /// its string name, so renaming ChangeGOs means changing this string too.
    /// </summary>
    private void OnEnable()
    {
        ChangeGOs();

        Invoke("ChangeGOs", 0.1f);
    }

    public override void DeviceChangedActions()
    {
        base.DeviceChangedActions();
        ChangeGOs();
    }

    public void ChangeGOs()
    {
        Scene scene = SceneManager.GetActiveScene();
        // In the wip scene only the gamepad case is handled here and the method returns early; the
        // keyboard case is left to Update.
        if (scene.name.Equals("Voltaire Animatic wip"))
        {
            var devices = playerInput.devices;
            if (devices[0] is Gamepad)
            {
                // Null lists are skipped, so either list may be left unassigned.
                if (keyboardGameObjects != null)
                {
                    foreach (GameObject go in keyboardGameObjects)
                    {
                        go.SetActive(false);
                    }
                }
                if (gamepadGameObjects != null)
                {
                    foreach (GameObject go in gamepadGameObjects)
                    {
                        go.SetActive(true);
                        scene = SceneManager.GetActiveScene();
                        if (scene.name.Equals("MainMenu"))
                        {
                            GameController.Fix_Size_For_Content(go);
                        }
                    }
                }
            }
            return;
        }

        // The other set is hidden first and this one shown afterwards, so an object placed in both
        // lists ends up visible.
        if (IsPlayerPlayingWithGamepad())
        {
            if (keyboardGameObjects != null)
            {
                foreach (GameObject go in keyboardGameObjects)
                {
                    go.SetActive(false);
                }
            }
            if (gamepadGameObjects != null)
            {
                foreach (GameObject go in gamepadGameObjects)
                {
                    go.SetActive(true);
                    scene = SceneManager.GetActiveScene();
                    if (scene.name.Equals("MainMenu"))
                    {
                        GameController.Fix_Size_For_Content(go);
                    }
                }
            }
        }
        else
        {
            if (gamepadGameObjects != null)
            {
                foreach (GameObject go in gamepadGameObjects)
                {
                    go.SetActive(false);
                }
            }
            if (keyboardGameObjects != null)
            {
                foreach (GameObject go in keyboardGameObjects)
                {
                    go.SetActive(true);
                    scene = SceneManager.GetActiveScene();
                    if (scene.name.Equals("MainMenu"))
                    {
                        GameController.Fix_Size_For_Content(go);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Per-frame refresh used only in the wip scene; it follows ChangeGOs but also switches back to
    /// the keyboard objects when the first device is not a gamepad.
    /// </summary>
    public void Update()
    {
        Scene scene = SceneManager.GetActiveScene();
        if (!scene.name.Equals("Voltaire Animatic wip"))
        {
            return;
        }

        var devices = playerInput.devices;
        if (devices[0] is Gamepad)
        {
            if (keyboardGameObjects != null)
            {
                foreach (GameObject go in keyboardGameObjects)
                {
                    go.SetActive(false);
                }
            }
            if (gamepadGameObjects != null)
            {
                foreach (GameObject go in gamepadGameObjects)
                {
                    go.SetActive(true);
                    scene = SceneManager.GetActiveScene();
                    if (scene.name.Equals("MainMenu"))
                    {
                        GameController.Fix_Size_For_Content(go);
                    }
                }
            }
        }
        else
        {
            if (gamepadGameObjects != null)
            {
                foreach (GameObject go in gamepadGameObjects)
                {
                    go.SetActive(false);
                }
            }
            if (keyboardGameObjects != null)
            {
                foreach (GameObject go in keyboardGameObjects)
                {
                    go.SetActive(true);
                    scene = SceneManager.GetActiveScene();
                    if (scene.name.Equals("MainMenu"))
                    {
                        GameController.Fix_Size_For_Content(go);
                    }
                }
            }
        }
    }
}
