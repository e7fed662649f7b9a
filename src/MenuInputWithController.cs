/*
 * Forwards menu input events to MainMenuController through one public handler per action, each
 * meant to be bound to a PlayerInput event. Each handler checks ctx.performed, so the started and
 * canceled callbacks of the same press never reach the controller and a press acts only once.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class MenuInputWithController : MonoBehaviour
{
    public MainMenuController menuController;
    
    public void Up(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            menuController.UpClicked();
        }
    }
    
    public void Down(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            menuController.DownClicked();
        }
    }
    
    public void Left(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            menuController.LeftClicked();
        }
    }
    
    public void Right(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            menuController.RightClicked();
        }
    }
    
    public void Select(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            menuController.SelectClicked();
        }
    }
    
    public void Back(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            menuController.BackClicked();
        }
    }
    
    public void DeleteSaveFile(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            menuController.DeleteSaveFile();
        }
    }

    /// <summary>
    /// The two social handlers forward to the controller's social button methods in the same way as
    /// the navigation handlers.
    /// </summary>
    public void Twitter(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            menuController.ClickTwitter();
        }
    }
    
    public void Discord(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            menuController.ClickDiscord();
        }
    }
}
